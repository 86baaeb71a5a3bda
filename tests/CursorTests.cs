/*
 * Checks the virtual cursors and the pad helpers on top of a kitchen started by KitchenRun.Start.
 * Input comes from scripted UnityEngine.Input keys and axes and from a Rewired joystick that Pad
 * adds under a fixed GUID from Scenes. UI pieces are built with SceneBuilding, some inside
 * Engine.Build, and private serialized fields are filled through Set before Init runs. Cursor
 * positions are read back through Rect or GetPositionOnScreen.
 */
using System;
using CS.GUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CursorTests : System.IDisposable
{
    /// <summary>A pause menu left open stays subscribed to the input that outlives the test.</summary>
    public void Dispose() => GUIKitchen.Me?.pauseMenu.CloseWindow();

    /// <summary>
    /// Records that a pointer entered its object, which shows the virtual cursor raising pointer
    /// events through the raycaster.
    /// </summary>
    private class EnterProbe : MonoBehaviour, IPointerEnterHandler
    {
        public bool entered;

        public void OnPointerEnter(PointerEventData eventData) => entered = true;
    }

    /// <summary>
    /// Each call adds a further joystick, so a test calls it once and keeps the result.
    /// </summary>
    private static Rewired.Joystick Pad() => Rewired.ReInput.AddJoystick("XInput Gamepad 1", new Guid(Scenes.XOneGuid));

    [Fact]
    public void TheVirtualCursorMovesWithTheLookAxesWithinTheScreenAndFeedsThePointer()
    {
        KitchenRun.Start();
        var target = SceneBuilding.Add<Image>("Target", GUIKitchen.Me.transform);
        target.rectTransform.anchorMin = Vector2.zero;
        target.rectTransform.anchorMax = new Vector2(1f, 1f);
        var probe = target.gameObject.AddComponent<EnterProbe>();
        var cursor = SceneBuilding.Add<RectTransform>("Cursor", GUIKitchen.Me.transform).gameObject.AddComponent<GUIVirtualCursor>();
        bool locked = false;
        // The lock callback is read on each frame; while it returns true, the cursor does not
        // move.
        cursor.Init(GUIKitchen.Me.GetComponent<GraphicRaycaster>(), () => locked);
        Engine.Step(0.1f);
        cursor.ShowAtCenter();
        UnityEngine.Input.SetAxis("Mouse X", 1000f);
        Engine.Step(0.1f);
        // The start is taken after one frame of motion, so the next frame's move alone is
        // measured.
        Vector2 start = cursor.Rect.anchoredPosition;

        // The cursor moves 0.005 of the look axis a frame.
        Engine.Step(0.1f);
        Vector2 center = start;
        Assert.Equal(center.x + 5f, cursor.Rect.anchoredPosition.x, 3);
        // The target is anchored to fill the screen, so any cursor position over the GUI enters
        // it.
        Assert.True(probe.entered);

        locked = true;
        Engine.Step(0.1f);
        Assert.Equal(center.x + 5f, cursor.Rect.anchoredPosition.x, 3);

        locked = false;
        UnityEngine.Input.SetAxis("Mouse X", 1e9f);
        Engine.Step(0.1f);
        // A huge axis value is clamped 20 units short of the GUI's actual width.
        Assert.Equal(GUIKitchen.Me.actualWidth - 20f, cursor.Rect.anchoredPosition.x, 3);
    }

    [Fact]
    public void APadsCursorShowsOnTheRecipeOfferMovesWithTheStickAndPressesUnlock()
    {
        KitchenRun.Start();
        Rewired.Joystick pad = Pad();
        pad.SetButton("A", true);
        Engine.Step(0.1f);
        // With 150 daily experience at day end, the experience summary comes first and the recipe
        // offer follows it.
        PlayerStats.Me.currentDay.dailyExp[PlayerStats.ExperienceType.Daily] = 150;
        Game.CurrentGameService.DayFlow.EndDay();
        KitchenRun.RunUntil(() => GUIKitchen.Me.GetComponentInChildren<GuiExperienceSummary>() != null);
        CanvasGroup next = GUIKitchen.Me.GetComponentInChildren<GuiExperienceSummary>().transform.Find("Next").GetComponent<CanvasGroup>();
        // confirmWindows is false so the windows stay open for the pad to drive.
        KitchenRun.RunUntil(() => next.interactable, confirmWindows: false);
        pad.SetButton("X", true);
        KitchenRun.RunUntil(() => GUIKitchen.Me.GetComponentInChildren<GUIUnlockRecipeAtEndDayManager>() != null, confirmWindows: false);
        GUIUnlockRecipeAtEndDayManager offer = GUIKitchen.Me.GetComponentInChildren<GUIUnlockRecipeAtEndDayManager>();
        var cursor = GUIKitchen.Me.transform.Find("VirtualCursor").GetComponent<GUIVirtualCursor>();
        Engine.Step(0.1f);
        Assert.True(cursor.gameObject.activeSelf);
        // The pad's cursor appears at the screen's centre when the offer opens.
        Assert.Equal(new Vector2(Screen.width / 2f, Screen.height / 2f), cursor.GetPositionOnScreen());

        UnityEngine.Input.SetKey(KeyCode.E, true);
        Engine.Step(0.1f);
        UnityEngine.Input.SetKey(KeyCode.E, false);
        // A keyboard key hides the cursor until the pad is used again.
        Assert.False(cursor.gameObject.activeSelf);

        // Down and left, onto the first recipe's unlock button.
        pad.SetAxis("Right Stick X", -1f);
        pad.SetAxis("Right Stick Y", -1f);
        KitchenRun.RunUntil(() => cursor.GetPositionOnScreen().x < Screen.width / 2f - 30f, confirmWindows: false);
        // The right trigger clicks under the cursor, unlocking the first offered recipe and hiding
        // the cursor.
        pad.SetAxis("Right Trigger", 1f);
        Engine.Step(0.1f);

        Assert.Contains(TemporalSingleton<RecipesManager>.Me.knownRecipes, r => r.ID == offer.RecipeButtons[0].Recipe.ID);
        Assert.False(cursor.gameObject.activeSelf);
    }

    [Fact]
    public void APadTakingOverTheKeyBindingPageSelectsItsFirstRow()
    {
        KitchenRun.Start();
        GUIKitchen.Me.pauseMenu.OpenWindow();
        GUIKitchen.Me.pauseMenu.transform.Find("Settings").GetComponent<Button>().onClick.Invoke();
        GUIKitchen.Me.GUISettings.transform.Find("InputTab").GetComponent<Button>().onClick.Invoke();
        Engine.Step(0.1f);

        Pad().SetButton("A", true);
        Engine.Step(0.1f);
        // Two steps let the pad take over and the page select its first row's button.
        Engine.Step(0.1f);

        Assert.Equal(GUIKitchen.Me.GUISettings.transform.Find("Input/Rows/Accept/Button").gameObject, EventSystem.current.currentSelectedGameObject);
    }

    [Fact]
    public void TheWorldSpaceCursorStaysWithinItsResolution()
    {
        KitchenRun.Start();
        WorldSpaceVirtualCursor cursor = null;
        Engine.Build(() =>
        {
            cursor = SceneBuilding.Add<RectTransform>("Cursor", GUIKitchen.Me.transform).gameObject.AddComponent<WorldSpaceVirtualCursor>();
            cursor.Set("cursorImageTransform", SceneBuilding.Object("Image", cursor.transform).transform);
        });
        cursor.Init(GUIKitchen.Me.GetComponent<GraphicRaycaster>(), () => new Vector2(400f, 300f));
        Engine.Step(0.1f);
        cursor.ResetToCenter();

        UnityEngine.Input.SetAxis("Mouse Y", 10f);
        Engine.Step(0.1f);
        // The cursor is confined to the 400 by 300 resolution given to Init.
        Assert.Equal(new Vector2(200f, -75f), cursor.Rect.anchoredPosition);
        UnityEngine.Input.SetAxis("Mouse Y", 1000f);
        Engine.Step(0.1f);
        // The y position does not go above 0, whatever the axis.
        Assert.Equal(0f, cursor.Rect.anchoredPosition.y);
    }

    [Fact]
    public void PadHelpersScrollSelectAndBlockOnlyUnderAPad()
    {
        KitchenRun.Start();
        Transform gui = GUIKitchen.Me.transform;
        Scrollbar scrollbar = null;
        Button defaultButton = null;
        Image blocker = null;
        Engine.Build(() =>
        {
            scrollbar = SceneBuilding.Add<Scrollbar>("Scrollbar", gui);
            defaultButton = SceneBuilding.Add<Button>("Default", gui);
            blocker = SceneBuilding.Add<Image>("Blocker", gui);
            SceneBuilding.Add<GUIJoystickScrollInput>("Scroll", gui).Set("controlledScrollbar", scrollbar);
            SceneBuilding.Add<GUIJoystickDefaultSelectable>("Select", gui).Set("defaultElement", defaultButton);
            SceneBuilding.Add<GUIJoystickCursorBlocker>("Block", gui).Set("blockingImage", blocker);
        });
        Engine.Step(0.1f);
        // Without a pad, none of the three helpers acts: nothing is selected and the blocker stays
        // off.
        Assert.Null(EventSystem.current.currentSelectedGameObject);
        Assert.False(blocker.enabled);

        Rewired.Joystick pad = Pad();
        pad.SetAxis("Left Stick Y", 1f);
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        // Once the left stick moves, all three act: the blocker turns on, the default button is
        // selected and the scrollbar moves.
        Engine.Step(0.1f);

        Assert.True(blocker.enabled);
        Assert.Equal(defaultButton.gameObject, EventSystem.current.currentSelectedGameObject);
        Assert.True(scrollbar.value > 0f);
    }

    [Fact]
    public void TheZeroKeyTogglesTheMainMenuOnlyOutsideAGame()
    {
        KitchenRun.Start();
        // In the kitchen the key is pressed with no effect checked; the checks below happen after
        // returning to the main menu.
        KitchenRun.Press(KeyCode.Alpha0);
        KitchenRun.Press(KeyCode.Escape);
        GUIKitchen.Me.pauseMenu.transform.Find("BackToMenu").GetComponent<Button>().onClick.Invoke();
        GUIKitchen.Me.defaultPopup.transform.Find("Accept").GetComponent<Button>().onClick.Invoke();
        KitchenRun.RunUntil(() => GUIMenu.Me?.GameModesUI.CurrentGameMode != null, false);
        Canvas canvas = GUIMenu.Me.MainMenuUI.GetComponent<Canvas>();
        Assert.False(canvas.gameObject.activeSelf);

        KitchenRun.Press(KeyCode.Alpha0);
        // Outside a game the key shows the main menu canvas, and a second press disables the
        // canvas while its object stays active.
        Assert.True(canvas.gameObject.activeSelf && canvas.enabled);
        KitchenRun.Press(KeyCode.Alpha0);
        Assert.False(canvas.enabled);
    }
}
