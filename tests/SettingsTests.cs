/*
 * Tests the settings window reached from the pause menu. On the Input page it checks remapping and
 * clearing key bindings, conflicts within and across keyboard layouts, the layout dropdown that
 * decides which forward key moves the player, and pad connection and D-pad scrolling. On the Audio
 * page it checks reset, writing to the INI config on Back, and reading it back in a new session.
 * Hold samples an input axis once with a key down and once after release, stepping a frame after
 * each change. The audio tests restore the values they write before they finish.
 */
using System;
using System.Linq;
using CS.GUI;
using CS.GUI.Popups;
using CS.GUI.Settings;
using CS.Settings.INI;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static KitchenRun;

public class SettingsTests : System.IDisposable
{
    /// <summary>A pause menu left open stays subscribed to the input that outlives the test.</summary>
    public void Dispose() => GUIKitchen.Me?.pauseMenu.CloseWindow();

    /// <summary>Escape for the pause menu, its Settings, then the page's tab.</summary>
    private static GameObject OpenPage(string page)
    {
        Press(KeyCode.Escape);
        Assert.True(GUIKitchen.Me.pauseMenu.IsActive);
        Click(GUIKitchen.Me.pauseMenu.transform, "Settings");
        Transform window = GUIKitchen.Me.GUISettings.transform;
        Click(window, page + "Tab");
        // A step lets the tab switch take effect before the page is looked up.
        Engine.Step(0.1f);
        return window.Find(page).gameObject;
    }

    private static void Click(Transform parent, string button) => parent.Find(button).GetComponent<Button>().onClick.Invoke();

    /// <summary>
    /// Only active rows are searched, and Single requires exactly one row whose GameObject name
    /// equals the action.
    /// </summary>
    private static TextButton RowButton(GameObject page, string action) =>
        page.GetComponentsInChildren<GUIKeyMappingRow>(false).Single(r => r.name == action).Button;

    private static string Label(TextButton button) => button.transform.Find("Label").GetComponent<Text>().text;

    /// <summary>The axis while the key is held, and once it is let go.</summary>
    private static (float, float) Hold(KeyCode key, InputAxis axis)
    {
        UnityEngine.Input.SetKey(key, true);
        Engine.Step(0.1f);
        float held = axis.GetAxis();
        UnityEngine.Input.SetKey(key, false);
        Engine.Step(0.1f);
        return (held, axis.GetAxis());
    }

    [Fact]
    public void ARowIsRemappedByTheNextKeyAndDeletedByARightClick()
    {
        KitchenRun.Start();
        GameObject page = OpenPage("Input");
        TextButton accept = RowButton(page, "Accept");
        Assert.Equal("E", Label(accept));

        accept.onClick.Invoke();
        // While a row waits for a key, no map with category 1 stays enabled.
        Assert.Equal("Press a key…", Label(accept));
        Engine.Step(0.1f);
        Assert.DoesNotContain(Game.Input.PlayerInput.controllers.maps.GetAllMaps(), m => m.categoryId == 1 && m.enabled);
        Press(KeyCode.R);

        Assert.Equal("R", Label(accept));
        // The new binding is written at once to PlayerPrefs under the keyboard map key, with the
        // key's name in quotes.
        Assert.Contains("\"R\"", PlayerPrefs.GetString("Rewired.Player0.Keyboard"));
        // The maps come back on only after two further steps.
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        Assert.Contains(Game.Input.PlayerInput.controllers.maps.GetAllMaps(), m => m.categoryId == 1 && m.enabled);

        // A right-click clears the binding and leaves an empty label.
        accept.GetComponent<RightClickHandler>().onRight.Invoke();
        Assert.Equal(string.Empty, Label(accept));
    }

    [Fact]
    public void AConflictInTheSameLayoutAsksAndOneAcrossLayoutsIsAdded()
    {
        KitchenRun.Start();
        GameObject page = OpenPage("Input");
        var conflictPopup = page.transform.parent.Find("ConflictPopup").GetComponent<GUIPopup>();

        // Z is bound in the AZERTY layout only: binding Accept to Z asks nothing.
        RowButton(page, "Accept").onClick.Invoke();
        Engine.Step(0.1f);
        Press(KeyCode.Z);
        Assert.False(conflictPopup.IsActive);
        Assert.Equal("Z", Label(RowButton(page, "Accept")));

        // Accept now holds Z in QWERTY: binding Throw to Z there asks, and yes replaces.
        RowButton(page, "Throw").onClick.Invoke();
        Engine.Step(0.1f);
        Press(KeyCode.Z);
        Assert.True(conflictPopup.IsActive);
        // Rich-text tags are stripped before comparing; the message lists both actions Z is bound
        // to.
        Assert.Equal("[Z] is already bound to [Use, Move forward/back]. Bind it to [Throw] instead?",
            System.Text.RegularExpressions.Regex.Replace(conflictPopup.transform.Find("Description").GetComponent<Text>().text, "<[^>]*>", ""));
        // Accepting moves Z to Throw and clears Accept's binding.
        conflictPopup.transform.Find("Accept").GetComponent<Button>().onClick.Invoke();
        Engine.Step(0.1f);

        Assert.Equal("Z", Label(RowButton(page, "Throw")));
        Assert.Equal(string.Empty, Label(RowButton(page, "Accept")));
    }

    [Fact]
    public void EitherLayoutPlaysAndTheListShowsTheOneChosen()
    {
        KitchenRun.Start();
        // Index 1 selects the layout whose forward key is Z, as the hold below shows; setting
        // value fires the dropdown's change handler.
        OpenPage("Input").transform.Find("Layout").GetComponent<Dropdown>().value = 1;
        Click(GUIKitchen.Me.GUISettings.transform, "Back");
        Press(KeyCode.Escape);
        Assert.False(GUIKitchen.Me.pauseMenu.IsActive);
        // Forward while Z is held, then back to rest after release.
        Assert.Equal((1f, 0f), Hold(KeyCode.Z, Game.Input.MoveVertical));

        Dropdown layout = OpenPage("Input").transform.Find("Layout").GetComponent<Dropdown>();
        // The dropdown reopens on the layout chosen before.
        Assert.Equal(1, layout.value);
        layout.value = 0;
        OnlyQwertysForwardKeyMoves();
    }

    [Fact]
    public void RestoringTheDefaultsKeepsOnlyTheChosenLayoutOn()
    {
        KitchenRun.Start();
        GameObject page = OpenPage("Input");
        Click(page.transform, "Reset");
        // Confirming the popup restores the default bindings, after which only the first layout's
        // forward key moves the player.
        Click(GUIKitchen.Me.GUISettings.ResetSettingsPopup.transform, "Accept");

        OnlyQwertysForwardKeyMoves();
    }

    private static void OnlyQwertysForwardKeyMoves()
    {
        // Z must do nothing, so the other layout's maps are off.
        Assert.Equal((0f, 0f), Hold(KeyCode.Z, Game.Input.MoveVertical));
        Assert.Equal((1f, 0f), Hold(KeyCode.W, Game.Input.MoveVertical));
    }

    [Fact]
    public void ConnectingOrDisconnectingAPadRedrawsThePadsPage()
    {
        KitchenRun.Start();
        GameObject page = OpenPage("Input");
        // With the joystick type chosen and no pad connected, the no-pad notice shows.
        page.transform.Find("Controller").GetComponent<Dropdown>().value = (int)ControllerType.Joystick;
        GameObject noJoystick = page.transform.Find("NoJoystick").gameObject;
        Assert.True(noJoystick.activeSelf);

        // Connecting and then removing a pad toggles the notice with no frame step in between.
        Joystick pad = ReInput.AddJoystick("XInput Gamepad 1", new Guid(Scenes.XOneGuid));
        Assert.False(noJoystick.activeSelf);
        ReInput.RemoveJoystick(pad);
        Assert.True(noJoystick.activeSelf);
    }

    [Fact]
    public void APadsDPadScrollsTheKeyBindingListAwayFromTheSelectedRow()
    {
        KitchenRun.Start();
        Joystick pad = ReInput.AddJoystick("XInput Gamepad 1", new Guid(Scenes.XOneGuid));
        GameObject page = OpenPage("Input");
        Scrollbar scrollbar = page.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        // D-Pad Down is held over two steps, then released, to move the selection down the rows.
        pad.SetButton("D-Pad Down", true);
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        pad.SetButton("D-Pad Down", false);
        Engine.Step(0.1f);

        // The list has scrolled, leaving the scrollbar between 0.75 and 0.95.
        Assert.InRange(scrollbar.value, 0.75f, 0.95f);
        // The scrollbar and the ScrollRect's vertical position stay in step.
        Assert.Equal(scrollbar.value, page.transform.Find("Rows").GetComponent<ScrollRect>().verticalNormalizedPosition);
        // The pad is removed so later tests start with none connected.
        ReInput.RemoveJoystick(pad);
    }

    [Fact]
    public void TheAudioSlidersResetToTheDefaultsAndAreWrittenOnBack()
    {
        KitchenRun.Start();
        GameObject page = OpenPage("Audio");
        Slider music = page.transform.Find("Music").GetComponent<Slider>();

        // 0.7 is the music default, and Reset restores it while the page stays open.
        Assert.Equal(0.7f, music.value);
        music.value = 0.3f;
        Click(page.transform, "Reset");
        Assert.Equal(0.7f, music.value);
        // The voice default read straight from the default settings is 1.
        Assert.Equal(1f, Constants.DefaultSettings.GetFloat("audio", "voice", 1f));

        music.value = 0.3f;
        Click(page.transform.parent, "Back");
        // Back writes the settings file, and parsing it shows 0.3 under audio/music.
        Assert.Equal(0.3f, IniFile.Parse(System.IO.File.ReadAllText(GlobalConfig.FilePath)).GetFloat("audio", "music", 1f));
        // Reopening Settings and resetting puts the sliders back to their defaults.
        Click(GUIKitchen.Me.pauseMenu.transform, "Settings");
        Click(page.transform, "Reset");
    }

    [Fact]
    public void TheNextSessionStartsWithTheSavedVolumesStationAndFolder()
    {
        KitchenRun.Start();
        Transform window = OpenPage("Audio").transform.parent;
        InputField station = window.Find("RadioStations/Station1").GetComponent<InputField>(), folder = window.Find("OwnMusic/Folder").GetComponent<InputField>();
        (string station, string folder) before = (station.text, folder.text);
        station.text = "http://radio.example/jazz";
        folder.text = "/home/cook/music";
        window.Find("Audio/Sounds").GetComponent<Slider>().value = 0.4f;
        Click(window, "Back");
        // Escape closes the pause menu before a second session is started.
        Press(KeyCode.Escape);

        KitchenRun.Start();
        window = OpenPage("Audio").transform.parent;
        station = window.Find("RadioStations/Station1").GetComponent<InputField>();
        folder = window.Find("OwnMusic/Folder").GetComponent<InputField>();
        // The new session reads the saved station, folder and sounds volume back.
        Assert.Equal(("http://radio.example/jazz", "/home/cook/music", 0.4f), (station.text, folder.text, window.Find("Audio/Sounds").GetComponent<Slider>().value));
        (station.text, folder.text) = before;
        Click(window.Find("Audio"), "Reset");
        Click(window, "Back");
    }
}
