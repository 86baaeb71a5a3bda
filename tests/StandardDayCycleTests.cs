/*
 * Drives the day clock and the day flow through whole days: phase hours and the order of the
 * events they raise, minute ticks from time acceleration, skipping phases, ending a day more than
 * once, fame loss at day's end and the start of the next day. Each test begins from
 * KitchenRun.Start, where the clock is at hour 8 in preparation.
 */
using System.Collections.Generic;
using CS.GUI;
using Xunit;

public class StandardDayCycleTests
{
    [Fact]
    public void ADayRunsThroughItsPhasesAndTheEndOfDayIntoTheNextDay()
    {
        KitchenRun.Start();
        var events = new List<string>();
        Singleton<EventsManager>.Me.EventInvoked += (name, menu) => events.Add(name);
        Assert.Equal(8, KitchenRun.Clock.Hour);
        Assert.Equal(DayTimeType.Preparation, KitchenRun.Clock.GetCurrentDayTime);

        KitchenRun.RunUntil(() => KitchenRun.Clock.GetCurrentDayTime == DayTimeType.Serve);
        Assert.Equal(12, KitchenRun.Clock.Hour);
        KitchenRun.RunUntil(() => KitchenRun.Clock.GetCurrentDayTime == DayTimeType.Clean);
        // The day counts as rolled over only once day 2 has begun and the clock is running again,
        // not just when cleaning ends.
        KitchenRun.RunUntil(() => PlayerStats.Me.currentDay.dayNum == 2 && KitchenRun.Clock.timeRunning);

        Assert.Equal(new[] { "ServingStart", "ServingEnd", "DayStart" }, events);
        Assert.Equal(8, KitchenRun.Clock.Hour);
        Assert.Single(PlayerStats.Me.dayHistory);
        // Only one day was closed, so the history holds one entry; the last wait expects the
        // recipes manager to become active on the new day.
        KitchenRun.RunUntil(() => TemporalSingleton<RecipesManager>.Me.active);
    }

    [Fact]
    public void TheClockAdvancesByThePhaseAccelerationAndRaisesMinuteEvents()
    {
        KitchenRun.Start();
        var raised = new List<TimeEventType>();
        KitchenRun.Clock.TimeEvent += raised.Add;

        // Preparation lasts four game hours in four real minutes: a game minute a real second.
        KitchenRun.Clock.UpdateDayTime(1.5f);

        // At 60 game seconds per real second, 1.5 real seconds give 90 game seconds, so the minute
        // turns over to 1 and NextMinute is raised while the hour is still far off.
        Assert.Equal(60f, KitchenRun.Clock.TimeAcceleration);
        Assert.Equal(1, KitchenRun.Clock.Minute);
        Assert.Contains(TimeEventType.NextMinute, raised);
        Assert.DoesNotContain(TimeEventType.NextHour, raised);
    }

    [Fact]
    public void SkippingJumpsToTheNextPhaseOrToCleaning()
    {
        KitchenRun.Start();

        KitchenRun.Clock.SkipToNextDayPhase();
        Assert.Equal((12, DayTimeType.Serve), (KitchenRun.Clock.Hour, KitchenRun.Clock.GetCurrentDayTime));

        KitchenRun.Clock.SkipToCleaning();
        // The cleaning phase is read after a 0.1-second update that follows the skip, and the hour
        // is expected to be 20.
        KitchenRun.Clock.UpdateDayTime(0.1f);
        Assert.Equal((20, DayTimeType.Clean), (KitchenRun.Clock.Hour, KitchenRun.Clock.GetCurrentDayTime));
    }

    [Fact]
    public void RepeatedEndDayCallsCloseTheDayOnce()
    {
        KitchenRun.Start();

        // Two calls in a row, plus a third one while the summary is showing, must still close only
        // one day and count only one NoRefundDay.
        Game.CurrentGameService.DayFlow.EndDay();
        Game.CurrentGameService.DayFlow.EndDay();
        KitchenRun.RunUntil(() => GUIKitchen.Me.daySummary.gameObject.activeSelf, confirmWindows: false);
        Game.CurrentGameService.DayFlow.EndDay();
        KitchenRun.RunUntil(() => KitchenRun.Clock.timeRunning);

        Assert.Single(PlayerStats.Me.dayHistory);
        Assert.Equal(1, Singleton<AchievementsManager>.Me.GetCount(AchievementsManager.Action.NoRefundDay));
    }

    [Theory]
    [InlineData(true, 50, 0)]
    [InlineData(false, 80, 1)]
    public void FameBelowTheLevelsMinimumDropsAfterTheFirstStar(bool firstStar, int fameAfter, int levelAfter)
    {
        KitchenRun.Start();
        // Fame starts at 80 on level 1. With the first-star milestone, the day's end drops to
        // level 0 and fame 50; without it, both stay as they were.
        PlayerStats.Me.fame = 80;
        PlayerStats.Me.fameLevel = 1;
        if (firstStar)
        {
            PlayerStats.Me.AchieveMilestone(PlayerStats.Milestones.FirstStarEarned);
        }

        Game.CurrentGameService.DayFlow.EndDay();
        KitchenRun.RunUntil(() => KitchenRun.Clock.timeRunning);

        Assert.Equal((fameAfter, levelAfter), (PlayerStats.Me.fame, PlayerStats.Me.fameLevel));
    }

    [Fact]
    public void WithTheMenuOnButTooFewRecipesKnownTheNextDayStartsWithoutAPick()
    {
        KitchenRun.Start();

        // The day is expected to reach number 2 even though no pick is made.
        Game.CurrentGameService.DayFlow.EndDay();
        KitchenRun.RunUntil(() => KitchenRun.Clock.timeRunning);
        Assert.Equal(2, PlayerStats.Me.currentDay.dayNum);
    }
}
