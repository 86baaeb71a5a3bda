using BC.GamingPlatforms;
using Baking.GUI.PhoneUI;
using CS.GUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BakingTests
{
    /// <summary>Starts the game, owns the baking add-on and plays the baking mode from the menu.</summary>
    private static BakingService StartBaking()
    {
        Engine.Reset();
        Engine.RethrowExceptions = true;
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Boot);
        RunUntil(() => GUIMenu.Me?.GameModesUI.CurrentGameMode != null);
        GamingPlatformManager.OwnedAddOnsForTests.Add("cakescookies");
        Transform mode = GUIMenu.Me.GameModesUI.transform.Find("Baking");
        mode.GetComponent<CS.GUI.GameModes.GUIGameMode>().SelectionButton.GetComponent<Button>().onClick.Invoke();
        Engine.Step(0.1f);
        mode.Find("Play").GetComponent<Button>().onClick.Invoke();
        RunUntil(() => Game.CurrentBakingGameService != null);
        Engine.Step(0.1f);
        return Game.CurrentBakingGameService;
    }

    private static void Run(float seconds)
    {
        for (float t = 0f; t < seconds - 0.001f; t += 0.1f)
        {
            Engine.Step(0.1f);
        }
    }

    private static void RunUntil(System.Func<bool> condition)
    {
        for (int frame = 0; frame < 1000 && !condition(); frame++)
        {
            Engine.Step(0.1f);
        }

        Assert.True(condition());
    }

    [Fact]
    public void ThePhoneShowsOneNotificationAtATimeMergesThoseOfAnAppAndHidesAfterTheQueue()
    {
        BakingService baking = StartBaking();
        Transform panel = PhoneController.Me.transform.Find("Notifications");
        GameObject main = panel.Find("Main").gameObject, secondary = panel.Find("Secondary").gameObject;
        Text mainCount = panel.Find("Main/Counter").GetComponent<Text>();
        Component sweetgram = PhoneController.Me.GetComponentInChildren<Baking.GUI.PhoneUI.Sweetgram.SweetgramApp>();
        var other = new GameObject("OtherApp").AddComponent<Image>();
        var otherIcon = new Sprite("icon_other");

        baking.PlayerStats.GainReaction(SocialReactionType.Like, SocialReactionSource.Photos, 5);
        Assert.True(main.activeSelf);
        Assert.Equal("5", mainCount.text);
        Assert.Equal("icon_sweetgram", panel.Find("Main/Icon").GetComponent<Image>().sprite.name);

        PhoneController.Me.NotificationPanel.QueueNotification(new NotificationData { mobileApp = other, sprite = otherIcon, count = 2, visible = true });
        Run(2f);
        baking.PlayerStats.GainReaction(SocialReactionType.Heart, SocialReactionSource.Photos, 3);
        Assert.Equal("8", mainCount.text);
        PhoneController.Me.NotificationPanel.QueueNotification(new NotificationData { mobileApp = other, sprite = otherIcon, count = 4, visible = true });

        Run(2f);
        Assert.Equal("8", mainCount.text);
        Run(1.1f);
        Assert.True(secondary.activeSelf);
        Assert.Equal("4", panel.Find("Secondary/Counter").GetComponent<Text>().text);
        Run(0.5f);
        Assert.False(secondary.activeSelf);
        Assert.Equal("4", mainCount.text);
        Assert.Equal("icon_other", panel.Find("Main/Icon").GetComponent<Image>().sprite.name);

        IPhoneNotificationPanel notifications = PhoneController.Me.NotificationPanel;
        RunUntil(() => !notifications.Visible);
        baking.PlayerStats.GainReaction(SocialReactionType.Wow, SocialReactionSource.Photos, 1);
        Run(0.5f);
        Assert.True(main.activeSelf);
        Assert.Equal("9", mainCount.text);
        RunUntil(() => !notifications.Visible);
        Run(0.2f);
        Assert.True(main.activeSelf);
        Run(0.2f);
        Assert.False(main.activeSelf);
    }
}
