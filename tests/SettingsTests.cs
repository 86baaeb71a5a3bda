using System;
using System.Linq;
using CS.GUI;
using CS.GUI.Popups;
using CS.GUI.Settings;
using CS.Settings.INI;
using DarkTonic.MasterAudio;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    private static GameObject OpenPage(string page)
    {
        GameObject window = GUIKitchen.Me.GetComponentInChildren<GUISettings>(true).gameObject;
        window.SetActive(true);
        GameObject content = window.transform.Find(page).gameObject;
        content.SetActive(true);
        Engine.Step(0.1f);
        return content;
    }

    private static TextButton RowButton(GameObject page, string action) =>
        page.GetComponentsInChildren<GUIKeyMappingRow>().Single(r => r.name == action).Button;

    private static string Label(TextButton button) => button.transform.Find("Label").GetComponent<Text>().text;

    private static void Press(KeyCode key)
    {
        UnityEngine.Input.SetKey(key, true);
        Engine.Step(0.1f);
        UnityEngine.Input.SetKey(key, false);
        Engine.Step(0.1f);
    }

    [Fact]
    public void ARowIsRemappedByTheNextKeyAndDeletedByARightClick()
    {
        KitchenRun.Start();
        GameObject page = OpenPage("Input");
        TextButton accept = RowButton(page, "Accept");
        Assert.Equal("E", Label(accept));

        accept.onClick.Invoke();
        Assert.Equal("input_press_key", Label(accept));
        Engine.Step(0.1f);
        Assert.DoesNotContain(Game.Input.PlayerInput.controllers.maps.GetAllMaps(), m => m.categoryId == 1 && m.enabled);
        Press(KeyCode.R);

        Assert.Equal("R", Label(accept));
        Assert.Contains("\"R\"", PlayerPrefs.GetString("Rewired.Player0.Keyboard"));
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        Assert.Contains(Game.Input.PlayerInput.controllers.maps.GetAllMaps(), m => m.categoryId == 1 && m.enabled);

        accept.GetComponent<RightClickHandler>().onRight.Invoke();
        Assert.Equal(string.Empty, Label(accept));
    }

    [Fact]
    public void AConflictInTheSameLayoutAsksAndOneAcrossLayoutsIsAdded()
    {
        KitchenRun.Start();
        GameObject page = OpenPage("Input");
        var conflictPopup = page.transform.parent.Find("ConflictPopup").GetComponent<GUIPopup>();

        // Throw is bound to Z in the AZERTY layout only: binding Accept to Z asks nothing.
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
        conflictPopup.transform.Find("Accept").GetComponent<Button>().onClick.Invoke();
        Engine.Step(0.1f);

        Assert.Equal("Z", Label(RowButton(page, "Throw")));
        Assert.Equal(string.Empty, Label(RowButton(page, "Accept")));
    }

    [Fact]
    public void ConnectingOrDisconnectingAPadRedrawsThePadsPage()
    {
        KitchenRun.Start();
        GameObject page = OpenPage("Input");
        page.GetComponent<GUIInputSettings>().OnControllerSelected((int)ControllerType.Joystick);
        GameObject noJoystick = page.transform.Find("NoJoystick").gameObject;
        Assert.True(noJoystick.activeSelf);

        Joystick pad = ReInput.AddJoystick("XInput Gamepad 1", new Guid(Scenes.XOneGuid));
        Assert.False(noJoystick.activeSelf);
        ReInput.RemoveJoystick(pad);
        Assert.True(noJoystick.activeSelf);
    }

    [Fact]
    public void TheAudioSlidersSetTheBusesAndSaveFallsBackToTheDefaults()
    {
        KitchenRun.Start();
        GlobalConfig.Reload();
        GameObject page = OpenPage("Audio");
        Slider music = page.transform.Find("Music").GetComponent<Slider>();

        Assert.Equal(0.7f, music.value);
        Assert.Equal(0.8f, MasterAudio.GetBusVolume("[Ambient]"));
        music.value = 0.3f;
        Assert.Equal(0.3f, MasterAudio.GetBusVolume("[Music]"));
        Assert.Equal(0.3f, MusicManager.Me.Volume);

        page.GetComponent<GUIAudioSettings>().Save();
        GlobalConfig.Reload();
        Assert.Equal(0.3f, GlobalConfig.GetFloat("audio", "music", 1f));
        Assert.Equal(1f, Constants.DefaultSettings.GetFloat("audio", "voice", 1f));

        page.GetComponent<GUIAudioSettings>().ResetToDefault();
        Assert.Equal(0.7f, music.value);
        Assert.Equal(0.7f, MasterAudio.GetBusVolume("[Music]"));
    }
}
