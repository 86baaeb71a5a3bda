/*
 * Drives the kitchen's pause menu through real frames after KitchenRun.Start: Escape presses open
 * and close it, button clicks reach a sub-window, and the leave flow asks for confirmation. Each
 * test starts again on a clean engine. Parallel test runs are disabled for the assembly because
 * the engine, the input keys and Time.timeScale are shared by every test.
 */
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseMenuTests
{
    /// <summary>
    /// Finds a button by the child named after its enum value, so renaming either the enum member
    /// or the child object breaks the lookup.
    /// </summary>
    private static GameObject Button(GUIPauseMenu menu, GUIPauseMenuButtonType type) => menu.transform.Find(type.ToString()).gameObject;

    [Fact]
    public void CancelPausesWithTheModesButtonsAndCancelAgainReturnsToPlay()
    {
        KitchenRun.Start();
        GUIPauseMenu menu = GUIKitchen.Me.pauseMenu;

        // Press holds Escape for one frame and releases it the next, so the menu toggles once. A
        // timeScale of 0 shows the game is frozen. In this mode SaveGame is shown and both
        // tutorial buttons are hidden.
        KitchenRun.Press(KeyCode.Escape);
        Assert.True(menu.IsActive);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Button(menu, GUIPauseMenuButtonType.SaveGame).activeSelf);
        Assert.False(Button(menu, GUIPauseMenuButtonType.LoadTutorial).activeSelf);
        Assert.False(Button(menu, GUIPauseMenuButtonType.BakingTutorials).activeSelf);

        // Two guards are checked in turn, and each is lifted before the next so that only one is
        // active at a time: a blocked menu, and a popup that cannot be cancelled, each keep Escape
        // from closing the menu.
        menu.Blocked = true;
        KitchenRun.Press(KeyCode.Escape);
        Assert.True(menu.IsActive);
        menu.Blocked = false;
        GUIKitchen.Me.defaultPopup.Show("popup", canCancel: false);
        KitchenRun.Press(KeyCode.Escape);
        Assert.True(menu.IsActive);
        GUIKitchen.Me.defaultPopup.Hide();

        // With both guards gone, Escape closes the menu and time runs again at scale 1.
        KitchenRun.Press(KeyCode.Escape);
        Assert.False(menu.IsActive);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ASubWindowReturnsToTheMenu()
    {
        KitchenRun.Start();
        GUIPauseMenu menu = GUIKitchen.Me.pauseMenu;
        menu.OpenWindow();

        // Opening Settings deactivates the menu object. Back on the settings window must
        // reactivate it, and BackToGame then closes the menu.
        Button(menu, GUIPauseMenuButtonType.Settings).GetComponent<Button>().onClick.Invoke();
        Assert.False(menu.gameObject.activeSelf);
        GUIKitchen.Me.GUISettings.Back();

        Assert.True(menu.gameObject.activeSelf);
        menu.BackToGame();
    }

    [Fact]
    public void LeavingAsksOnlyWhenNothingWasSavedSinceTheMenuOpened()
    {
        KitchenRun.Start();
        GUIPauseMenu menu = GUIKitchen.Me.pauseMenu;
        menu.OpenWindow();

        // Before any save, leaving raises the confirm popup. Cancelling it must leave the menu
        // unblocked so it stays usable.
        menu.ActionBackToMenu();
        Assert.True(GUIKitchen.Me.defaultPopup.IsActive);
        GUIKitchen.Me.defaultPopup.transform.Find("Cancel").GetComponent<Button>().onClick.Invoke();
        Assert.False(menu.Blocked);

        // Accepting the name popup saves and returns to the menu. After that save, leaving goes
        // through without a popup, and one frame later the game state is Menu and the main menu
        // exists.
        Button(menu, GUIPauseMenuButtonType.SaveGame).GetComponent<Button>().onClick.Invoke();
        CS.GUI.Popups.GUINewSaveNamePopup namePopup = GUIKitchen.Me.GetComponentInChildren<CS.GUI.Popups.GUINewSaveNamePopup>();
        namePopup.transform.Find("Accept").GetComponent<Button>().onClick.Invoke();
        Assert.True(menu.gameObject.activeSelf);
        menu.ActionBackToMenu();
        Engine.Step(0.1f);

        Assert.Equal(GameState.Menu, GameManager.Me.GameState);
        Assert.NotNull(GUIMenu.Me);
    }
}
