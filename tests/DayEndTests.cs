/*
 * Plays a career through three day ends. The first day gains experience. The second schedules the
 * kitchen's contest. The third holds the contest, and its summary windows must be confirmed in
 * order. Text and Confirm read and press the summary windows by child name.
 */
using CS.GUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DayEndTests
{
    private static string Text(Component window, string path) => window.transform.Find(path).GetComponent<Text>().text;

    private static void Confirm(Component window) => window.transform.Find("Confirm").GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void TheKitchensContestDayEndsWithItsSummaryAndEachSummaryShowsTheDayItIsGivenWhileTipsWait()
    {
        KitchenRun.Start();
        PlayerStats.Me.currentDay.dailyExp[PlayerStats.ExperienceType.Daily] = 150;
        Game.CurrentGameService.DayFlow.EndDay();
        KitchenRun.RunUntil(() => PlayerStats.Me.currentDay.dayNum == 2 && !GUIKitchen.Me.PauseMenuBlocked);
        // 150 experience leaves the player at level 1.
        Assert.Equal((150, 1), (PlayerStats.Me.experience, PlayerStats.Me.expLevel));

        // The kitchen's contest, on the third day, is offered for tomorrow; with too few recipes known for
        // a menu, nothing asks the player, and the contest is held.
        Assert.Equal(7, Singleton<EventsManager>.Me.contestToTrigger.ID);
        Game.CurrentGameService.DayFlow.EndDay();
        KitchenRun.RunUntil(() => PlayerStats.Me.currentDay.dayNum == 3 && !GUIKitchen.Me.PauseMenuBlocked);
        Assert.True(Singleton<EventsManager>.Me.ContestDay);
        // Recorded so the end of the contest day can be shown to grant no skill points.
        int skillPoints = SkillSystem.Me.SkillPoints;

        PlayerStats.Me.currentDay.dailyExp[PlayerStats.ExperienceType.Daily] = 20;
        Game.CurrentGameService.DayFlow.EndDay();
        var contest = GUIKitchen.Me.contestSummary;
        // The contest summary comes first on a contest day.
        KitchenRun.RunUntil(() => contest.IsActive, confirmWindows: false);
        // Nothing in this code judges the contest's dishes, so the day ends unplaced.
        Assert.Equal(("0", "0", "0", "0"), (Text(contest, "Place"), Text(contest, "Score"), Text(contest, "Experience"), Text(contest, "PreviousScore")));

        Confirm(contest);
        var day = GUIKitchen.Me.daySummary;
        KitchenRun.RunUntil(() => day.IsActive, confirmWindows: false);
        // The day summary follows, showing day 3 and its 20 experience, with no previous
        // experience shown and no contest place row.
        Assert.Equal(("3", "20", "0"), (Text(day, "Day"), Text(day, "Experience"), Text(day, "PreviousExperience")));
        Assert.False(day.transform.Find("ContestPlace").gameObject.activeSelf);

        // A tip that comes over the summary waits for it, and comes once it is closed.
        GUIHintorialWindow tips = GUIKitchen.Me.hintorialWindow;
        tips.ReceiveArgs(new HintorialArgs { title = "tip_one" });
        tips.ReceiveArgs(new HintorialArgs { title = "tip_two" });
        Engine.Step(0.1f);
        Assert.False(tips.IsActive);
        Confirm(day);
        KitchenRun.RunUntil(() => tips.IsActive, confirmWindows: false);
        // Tips come in the order they were received, each Close bringing the next.
        Assert.Equal("tip_one", tips.Title);
        tips.transform.Find("Close").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("tip_two", tips.Title);
        tips.transform.Find("Close").GetComponent<Button>().onClick.Invoke();

        KitchenRun.RunUntil(() => GUIKitchen.Me.GetComponentInChildren<GuiExperienceSummary>() != null, confirmWindows: false);
        GuiExperienceSummary summary = GUIKitchen.Me.GetComponentInChildren<GuiExperienceSummary>();
        // The experience summary is last, showing the total before the day against 300 and the
        // day's gain; 150 + 20 = 170 keeps level 1.
        Assert.Equal("150/300 ui_xp", summary.transform.Find("CurrentXP").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("+20 ui_xp", summary.transform.Find("ExpSum").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal((170, 1, skillPoints), (PlayerStats.Me.experience, PlayerStats.Me.expLevel, SkillSystem.Me.SkillPoints));

    }
}
