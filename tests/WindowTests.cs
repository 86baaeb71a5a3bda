/*
 * Covers window behaviour on the kitchen GUI. It tests fading and moving windows opening and
 * closing, with their events, the active-window list and the cursor state. It also tests TV order
 * icons whose sprites and timer follow an order, the end-of-day experience summary and recipe
 * offer, the timer window's display and its arrows under gamepad input, queued tips that pause the
 * game, and per-frame input hints. Run comes from the static import of KitchenRun.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using CS.GUI.TV;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static KitchenRun;

public class WindowTests
{
    [Fact]
    public void AFadingWindowOpensAndClosesThroughItsEventsAndIgnoresCloseWhileFading()
    {
        KitchenRun.Start();
        GUIHintorialWindow window = GUIKitchen.Me.hintorialWindow;
        // Both fades are on with a half-second fade-in, so the close right after opening falls
        // inside the fade.
        window.FadeIn = window.FadeOut = true;
        window.fadeInTime = 0.5f;
        var events = new List<string>();
        window.WindowOpening += () => events.Add("opening");
        window.WindowOpened += () => events.Add("opened");
        window.WindowClosing += () => events.Add("closing");
        window.WindowClosed += () => events.Add("closed");

        window.OpenWindow();
        Assert.Contains(window, GUIGenericWindow.activeWindows);
        Assert.True(Cursor.visible);
        window.CloseWindow();
        // OpenWindow has already raised opened, and the close during the fade raises nothing.
        Assert.Equal(new[] { "opening", "opened" }, events);

        // Once the fade-in completes the alpha is 1 and a close is accepted; after closing, the
        // window is inactive and the cursor is locked again.
        Run(10);
        Assert.Equal(1f, window.CanvasGroup.alpha);
        window.CloseWindow();
        Run(10);

        Assert.Equal(new[] { "opening", "opened", "closing", "closed" }, events);
        Assert.False(window.gameObject.activeSelf);
        Assert.False(window.IsActive);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void AWindowThatOnlyMovesInClosesOnceItHasArrived()
    {
        KitchenRun.Start();
        GUIHintorialWindow window = GUIKitchen.Me.hintorialWindow;
        // Only a move-in is set and fade-out stays off, so once the move has finished the window
        // reports inactive right after the close call.
        window.MoveFadeIn = true;
        window.moveInOffset = new Vector3(0f, -200f, 0f);
        window.fadeInTime = 0.5f;

        window.OpenWindow();
        Run(10);
        window.CloseWindow();

        Assert.False(window.IsActive);
    }

    [Fact]
    public void AnOrderIconShowsItsTimerBarAndRibbonAsTheOrderRunsOut()
    {
        KitchenRun.Start();
        KitchenRun.Clock.SkipToNextDayPhase();
        Recipe order = Scenes.RecipeAsset(1, 0).CreateOrder();
        TemporalSingleton<RecipesManager>.Me.StartRecipe(order);
        TVUIOrderIcon icon = TVUI.GetTVs()[0].orders.GetComponentInChildren<TVUIOrderIcon>();
        Engine.Step(0.1f);

        Assert.Equal("tv_background", icon.transform.Find("Background").GetComponent<Image>().sprite.name);
        Assert.Equal("bar_green", icon.transform.Find("ProgressBar/Progress").GetComponent<Image>().sprite.name);
        // A fresh order shows the plain background, a green bar and a 3:00 timer.
        Assert.Equal("3:00", icon.transform.Find("Timer").GetComponent<Text>().text);

        // Setting currentTime to 170 is expected to turn the timer ribbon orange.
        order.currentTime = 170f;
        Engine.Step(0.1f);
        Assert.Equal("ribbon_orange", icon.transform.Find("TimerBackground").GetComponent<Image>().sprite.name);
        icon.CancelRecipe();
        Assert.DoesNotContain(order, TemporalSingleton<RecipesManager>.Me.currentRecipes);

        // An order with changes asked gets the modified background and mask.
        Recipe changed = Scenes.RecipeAsset(2, 0).CreateOrder();
        changed.recipeModifiers = new List<string> { "no_salt" };
        TemporalSingleton<RecipesManager>.Me.StartRecipe(changed);
        Engine.Step(0.1f);
        // The icon is found by its recipe rather than by its position.
        icon = TVUI.GetTVs()[0].orders.GetComponentsInChildren<TVUIOrderIcon>().Single(i => i.recipe == changed);
        Assert.Equal(("tv_background_modified", "tv_mask_modified"),
            (icon.transform.Find("Background").GetComponent<Image>().sprite.name, icon.transform.Find("Mask").GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void TheDaysEndShowsTheExperienceGainedAndOffersRecipes()
    {
        KitchenRun.Start();
        // 150 daily experience at level 1 shows as 150/300 with +150 in the daily row;
        // untranslated keys appear as the text itself.
        PlayerStats.Me.currentDay.dailyExp[PlayerStats.ExperienceType.Daily] = 150;
        Game.CurrentGameService.DayFlow.EndDay();
        KitchenRun.RunUntil(() => GUIKitchen.Me.GetComponentInChildren<GuiExperienceSummary>() != null);
        GuiExperienceSummary summary = GUIKitchen.Me.GetComponentInChildren<GuiExperienceSummary>();
        CanvasGroup next = summary.transform.Find("Next").GetComponent<CanvasGroup>();

        // The values are read only after Next becomes interactable.
        KitchenRun.RunUntil(() => next.interactable, confirmWindows: false);

        Assert.Equal("1", summary.transform.Find("Level").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("150/300 ui_xp", summary.transform.Find("CurrentXP").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("+150", summary.transform.Find("Daily/Value").GetComponent<Text>().text);
        Assert.False(summary.transform.Find("Quests").gameObject.activeSelf);
        Assert.Equal("ui_choose_skills<sprite name=\"arrow\">", summary.transform.Find("NextLabel/Text").GetComponent<TextMeshProUGUI>().text);

        // Holding F moves on from the summary to the recipe offer.
        UnityEngine.Input.SetKey(KeyCode.F, true);
        KitchenRun.RunUntil(() => GUIKitchen.Me.GetComponentInChildren<GUIUnlockRecipeAtEndDayManager>() != null, confirmWindows: false);
        GUIUnlockRecipeAtEndDayManager offer = GUIKitchen.Me.GetComponentInChildren<GUIUnlockRecipeAtEndDayManager>();
        Assert.Equal(2, offer.RecipeButtons.Count);
        Run(20);
        // After Run(20), the first button has settled at minus the panel width times the pivot
        // multiplier on x, and at TargetY on y.
        Assert.Equal(new Vector3(-offer.MainRectTransform.rect.width * offer.PivotMultiplerForRecipesButton, offer.TargetY), offer.RecipeButtons[0].transform.localPosition);

        offer.RecipeButtons[1].transform.Find("Info").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(5, offer.RecipesInfo.Recipe.ID);
        // Info on the second button shows recipe 5, and Unlock adds it to the known recipes.
        offer.RecipeButtons[1].transform.Find("Unlock").GetComponent<Button>().onClick.Invoke();

        Assert.Contains(TemporalSingleton<RecipesManager>.Me.knownRecipes, r => r.ID == 5);
        KitchenRun.RunUntil(() => GUIKitchen.Me.experienceController.Ended, confirmWindows: false);
    }

    [Fact]
    public void TheTimerWindowShowsTwoDigitsAndForwardsItsButtons()
    {
        KitchenRun.Start();
        KitchenTimer timer = Object.FindObjectOfType<KitchenTimer>();
        timer.Open();
        GUITimer window = GUIKitchen.Me.timerWindow;

        // One minute up, two seconds up and one second down give 01 and 01.
        window.AddMinutesAction();
        window.AddSecondsAction();
        window.AddSecondsAction();
        window.SubstractSecondsAction();
        Engine.Step(0.1f);

        Assert.Equal(("01", "01"), (window.transform.Find("Minutes").GetComponent<TextMeshProUGUI>().text, window.transform.Find("Seconds").GetComponent<TextMeshProUGUI>().text));
        Assert.True(window.transform.Find("Arrows").gameObject.activeSelf);
        // Once a gamepad is added and its A button is held, the arrows are expected to hide.
        Rewired.ReInput.AddJoystick("XInput Gamepad 1", new System.Guid(Scenes.XOneGuid)).SetButton("A", true);
        Engine.Step(0.1f);
        Assert.False(window.transform.Find("Arrows").gameObject.activeSelf);
    }

    [Fact]
    public void TipsQueueUpAndHoldTimeUntilTheLastIsClosed()
    {
        KitchenRun.Start();
        GUIHintorialWindow tips = GUIKitchen.Me.hintorialWindow;

        // Two tips queue up: the first shows and the game pauses, closing it shows the second with
        // the game still paused, and only closing the last one unpauses.
        tips.ReceiveArgs(new HintorialArgs { title = "tip_one", description = "first" });
        tips.ReceiveArgs(new HintorialArgs { title = "tip_two", description = "second" });
        Assert.True(GameManager.Paused);
        Assert.Equal("tip_one", tips.Title);

        tips.CloseWindow();
        Assert.Equal("tip_two", tips.Title);
        Assert.True(GameManager.Paused);
        tips.CloseWindow();
        Assert.False(GameManager.Paused);
    }

    [Fact]
    public void ATipWaitsWhileAnotherWindowIsOpenOrPhotoModeIsOn()
    {
        KitchenRun.Start();
        GUIHintorialWindow tips = GUIKitchen.Me.hintorialWindow;
        // After P is pressed, a received tip neither opens nor pauses the game.
        KitchenRun.Press(KeyCode.P);

        tips.ReceiveArgs(new HintorialArgs { title = "tip_one" });

        Assert.False(tips.IsActive);
        Assert.False(GameManager.Paused);
    }

    [Fact]
    public void TheHintPanelShowsOnlyTheHintsAskedForThisFrame()
    {
        KitchenRun.Start();
        // The hint is asked for once; after two more steps without a new request, the panel is
        // expected to hide again.
        Game.Input.Accept.ShowUIHint("tut_accept");
        Engine.Step(0.1f);
        GameObject hint = GUIKitchen.Me.tutorial.GetComponentInChildren<GUIInputTutorial>(true).gameObject;
        Assert.True(hint.activeSelf);

        Engine.Step(0.1f);
        Engine.Step(0.1f);
        Assert.False(hint.activeSelf);
    }
}
