/*
 * Opens the kitchen's popups through their Show calls, button clicks and the Escape key, then
 * checks which callback ran and whether the popup stayed active. Each test starts the kitchen with
 * KitchenRun.Start and reaches popups through GUIKitchen.Me. Popup, Click and Field find popups,
 * buttons and input fields by type or child name, hidden ones included. Dispose closes the pause
 * menu after each test.
 */
using CS.GUI;
using CS.GUI.Popups;
using CS.GUI.Settings;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests : System.IDisposable
{
    /// <summary>A pause menu left open stays subscribed to the input that outlives the test.</summary>
    public void Dispose() => GUIKitchen.Me?.pauseMenu.CloseWindow();

    /// <summary>
    /// true takes in popups that start hidden. Indexing [0] throws if the kitchen has none of that
    /// type.
    /// </summary>
    private static T Popup<T>() where T : GUIPopup => GUIKitchen.Me.GetComponentsInChildren<T>(true)[0];

    private static void Click(Component parent, string button) => parent.transform.Find(button).GetComponent<Button>().onClick.Invoke();

    private static InputField Field(GUIPopup popup) => popup.transform.Find("Input").GetComponent<InputField>();

    [Fact]
    public void APopupRunsTheCallersCallbackAndHides()
    {
        KitchenRun.Start();
        GUIPopup popup = GUIKitchen.Me.defaultPopup;
        bool accepted = false;

        popup.Show("title", "desc", onAccept: () => accepted = true);
        // AnyPopupActive is read from the class, not from this popup.
        Assert.True(GUIPopup.AnyPopupActive);
        Click(popup, "Accept");

        Assert.True(accepted);
        Assert.False(GUIPopup.AnyPopupActive);
    }

    [Fact]
    public void TextInputPopupsHandOnTheTextAndCountIt()
    {
        KitchenRun.Start();
        GUITextInputWithImagePopup popup = Popup<GUITextInputWithImagePopup>();
        string typed = null;

        popup.Show(new Sprite("photo"), onAccept: text => typed = text, InputDefaultText: "Hello");
        // One step lets the counter catch up with the default text: Hello has 5 characters, shown
        // against the 280 limit.
        Engine.Step(0.1f);
        Assert.Equal("5/280", popup.transform.Find("Counter").GetComponent<Text>().text);
        // The text is replaced directly, so Accept must hand the field's current text, not the
        // default, to onAccept.
        Field(popup).text = "Soup";
        Click(popup, "Accept");

        Assert.Equal("Soup", typed);
        // Escape cancels it as it cancels any popup.
        popup.Show(new Sprite("photo"));
        KitchenRun.Press(KeyCode.Escape);
        Assert.False(popup.IsActive);
    }

    [Fact]
    public void ANewSaveNameMustNotBeEmptyNorBeginWithADot()
    {
        KitchenRun.Start();
        GUINewSaveNamePopup popup = Popup<GUINewSaveNamePopup>();
        popup.Show();
        Engine.Step(0.1f);
        Button accept = popup.transform.Find("Accept").GetComponent<Button>();
        // The name starts prefilled with the default prefix and a dot, and Accept starts enabled.
        // Each edit below needs a step before interactable reflects it.
        Assert.StartsWith("savegame_defaultFilePrefix.", Field(popup).text);
        Assert.True(accept.interactable);

        Field(popup).text = ".hidden";
        Engine.Step(0.1f);
        Assert.False(accept.interactable);
        Field(popup).text = string.Empty;
        Engine.Step(0.1f);
        Assert.False(accept.interactable);
        KitchenRun.Press(KeyCode.Escape);
        Assert.False(popup.IsActive);
    }

    [Fact]
    public void ADismissablePopupAnswersOnceHoweverOftenItWasShown()
    {
        KitchenRun.Start();
        GUIKitchen.Me.GUISettings.gameObject.SetActive(true);
        GUIDismissablePopup popup = GUIKitchen.Me.GUISettings.ResetSettingsPopup;
        int accepts = 0;

        // Three Shows, each with its own callback, still produce only one accept when the single
        // click comes.
        for (int shown = 0; shown < 3; shown++)
        {
            popup.Show("GUIPopup_Test", onAccept: () => accepts++);
        }

        Click(popup, "Accept");
        Assert.Equal(1, accepts);
    }

    [Fact]
    public void EscapeOnAPopupClosesOnlyThePopup()
    {
        KitchenRun.Start();
        GUIPopup popup = GUIKitchen.Me.defaultPopup;
        GUIPauseMenu menu = GUIKitchen.Me.pauseMenu;

        popup.Show("question");
        KitchenRun.Press(KeyCode.Escape);
        Assert.False(popup.IsActive);
        Assert.False(menu.IsActive);

        // With canCancel false, Escape neither closes the popup nor opens the pause menu; Hide is
        // then needed to close it.
        popup.Show("question", canCancel: false);
        KitchenRun.Press(KeyCode.Escape);
        Assert.True(popup.IsActive);
        Assert.False(menu.IsActive);
        popup.Hide();

        // With no popup open, Escape opens the pause menu. BackToMenu is clicked and Escape
        // pressed again, after which the menu must still be active and the default popup hidden.
        KitchenRun.Press(KeyCode.Escape);
        Click(menu, "BackToMenu");
        KitchenRun.Press(KeyCode.Escape);
        Assert.False(popup.IsActive);
        Assert.True(menu.IsActive);
    }

    [Fact]
    public void ADismissedPopupAnswersWithItsStoredChoice()
    {
        KitchenRun.Start();
        GUISettings settings = GUIKitchen.Me.GetComponentInChildren<GUISettings>(true);
        settings.gameObject.SetActive(true);
        GUIDismissablePopup popup = settings.ResetSettingsPopup;
        int cancels = 0;

        popup.Show("GUIPopup_Test", onCancel: () => cancels++);
        // Ticking DontAskAgain before Cancel stores the choice. The second Show then answers with
        // onCancel at once and never stays active, which makes two cancels.
        popup.transform.Find("DontAskAgain").GetComponent<Toggle>().isOn = true;
        Click(popup, "Cancel");
        popup.Show("GUIPopup_Test", onCancel: () => cancels++);

        Assert.Equal(2, cancels);
        Assert.False(popup.IsActive);
    }
}
