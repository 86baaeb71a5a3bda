/*
 * The kitchen screen's control hints, its settings window (audio and key-binding pages) and its
 * popups.
 */
using System.Collections.Generic;
using CS.GUI;
using CS.GUI.Popups;
using CS.GUI.Settings;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilding;

public static partial class Scenes
{
    /// <summary>
    /// Every text button gets a Text label child and a GUISounds component, so all popups and key
    /// rows share them.
    /// </summary>
    private static TextButton AddTextButton(string name, Transform parent)
    {
        var button = Add<TextButton>(name, parent);
        button.Set("label", Add<Text>("Label", button.transform));
        button.gameObject.AddComponent<GUISounds>();
        return button;
    }

    /// <summary>
    /// Builds a popup of any GUIPopup type with a title, description and Accept and Cancel text
    /// buttons, returning it typed as T so callers can wire more fields.
    /// </summary>
    private static T Popup<T>(string name, Transform parent) where T : GUIPopup
    {
        var popup = Add<T>(name, parent, false);
        popup.Set("txtTitle", Add<AutoLocalizedText>("Title", popup.transform))
            .Set("txtDescription", Add<Text>("Description", popup.transform))
            .Set("btnAccept", AddTextButton("Accept", popup.transform))
            .Set("btnCancel", AddTextButton("Cancel", popup.transform));
        return popup;
    }

    /// <summary>
    /// The constraint lets any text input popup type be built, but the result is returned as the
    /// base GUITextInputPopup.
    /// </summary>
    private static GUITextInputPopup TextInputPopup<T>(string name, Transform parent) where T : GUITextInputPopup
    {
        var popup = Popup<T>(name, parent);
        popup.Set("InputFieldObj", Add<InputField>("Input", popup.transform));
        return popup;
    }

    private static void BuildTutorial(GUIKitchen gui)
    {
        var panel = Add<RectTransform>("Tutorial", gui.transform);
        // The hints panel is moved 20 units left of its anchor.
        panel.anchoredPosition = new Vector2(-20f, 0f);
        GameObject grid = Object("Grid", panel);

        GameObject prefab = Engine.CreatePrefab("InputTutorial", typeof(RectTransform));
        var hint = prefab.AddComponent<GUIInputTutorial>();
        hint.Set("label", Add<Text>("Label", prefab.transform))
            .Set("icon", Add<Image>("Icon", prefab.transform))
            .Set("keyName", Add<Text>("Key", prefab.transform));

        // The tutorial component is stored on the kitchen GUI before its grid and input hint
        // prefab are wired.
        gui.tutorial = panel.gameObject.AddComponent<GUITutorial>();
        gui.tutorial.Set("gridObject", grid).Set("inputTutorialPrefab", hint);
    }

    private static void BuildSettingsAndPopups(GUIKitchen gui)
    {
        // The plain and save-name popups are only created under the GUI; their results are not
        // kept.
        TextInputPopup<GUITextInputPopup>("TextInputPopup", gui.transform);
        GUITextInputPopup imagePopup = TextInputPopup<GUITextInputWithImagePopup>("TextInputWithImagePopup", gui.transform);
        imagePopup.Set("image", Add<Image>("Image", imagePopup.transform))
            .Set("counter", Add<Text>("Counter", imagePopup.transform));
        TextInputPopup<GUINewSaveNamePopup>("NewSaveNamePopup", gui.transform);

        var settings = Add<GUISettings>("Settings", gui.transform, false);
        gui.GUISettings = settings;
        Transform window = settings.transform;
        var resetPopup = Popup<GUIDismissablePopup>("ResetPopup", window);
        resetPopup.Set("dismissToggle", Add<Toggle>("DontAskAgain", resetPopup.transform));
        settings.ResetSettingsPopup = resetPopup;

        var radio = Add<Radio>("Radio", window);
        var stations = Add<GUIOptionsRadioInternet>("RadioStations", window);
        // Only one station field is made, so the internet radio list holds a single entry.
        stations.Set("radio", radio).Set("stationFields", new List<InputField> { Add<InputField>("Station1", stations.transform) });
        var ownMusic = Add<GUIOptionsOwnMusic>("OwnMusic", window);
        ownMusic.Set("folderField", Add<InputField>("Folder", ownMusic.transform));

        var audio = Add<GUIAudioSettings>("Audio", window);
        Add<Button>("Reset", audio.transform).onClick.AddListener(audio.ResetToDefault);
        audio.Set("soundsSlider", Add<Slider>("Sounds", audio.transform))
            .Set("musicSlider", Add<Slider>("Music", audio.transform))
            .Set("ambientSlider", Add<Slider>("Ambient", audio.transform))
            .Set("radio", radio)
            .Set("radioStations", stations)
            .Set("mp3Music", ownMusic);

        var input = Add<GUIInputSettings>("Input", window, false);
        Transform page = input.transform;
        var scroll = Add<ScrollRect>("Rows", page);
        // Three key rows are made in this order; Horizontal Movement uses only the positive half
        // of its axis, the other two the full range.
        foreach (var (action, range) in new[] { ("Accept", AxisRange.Full), ("Throw", AxisRange.Full), ("Horizontal Movement", AxisRange.Positive) })
        {
            var row = Add<GUIKeyMappingRow>(action, scroll.transform);
            var button = AddTextButton("Button", row.transform);
            button.gameObject.AddComponent<RightClickHandler>();
            row.Set("actionName", action).Set("actionRange", range).Set("button", button);
        }

        var scrollTracker = new GUIJoystickScrollViewUpdater().Set("scrollRect", scroll);
        // The scrollbar must be set on the ScrollRect before the next line, which reads
        // scroll.verticalScrollbar for the pad scroll input.
        scroll.verticalScrollbar = Add<Scrollbar>("Scrollbar", page);
        Add<GUIJoystickScrollInput>("PadScroll", page).Set("controlledScrollbar", scroll.verticalScrollbar).Set("controlledWithDpad", true);
        // The search includes inactive objects and goes in hierarchy order, so the default is the
        // Accept row's button; the conflict popup's buttons are made later and cannot be found.
        Add<GUIJoystickDefaultSelectable>("PadSelection", page).Set("defaultElement", page.GetComponentInChildren<TextButton>(true));
        Add<GUIJoystickCursorBlocker>("PadCursorBlocker", window).Set("blockingImage", Add<Image>("Blocker", window));
        input.Set("noJoystickInfo", Object("NoJoystick", page, false))
            .Set("layoutDropdown", Add<Dropdown>("Layout", page))
            .Set("scrollTracker", scrollTracker)
            .Set("btnReset", Add<Button>("Reset", page))
            .Set("conflictPopup", Popup<GUIPopup>("ConflictPopup", window));

        // The controller whose keys the page shows: its option index is the controller type.
        var controllers = Add<Dropdown>("Controller", page);
        controllers.AddOptions(new List<string> { "Keyboard", "Mouse", "Pad" });
        // The listener gets the index of the new choice, 0, 1 or 2.
        controllers.onValueChanged.AddListener(input.OnControllerSelected);

        // A tab for each page, showing it alone, and Back.
        foreach (GameObject shown in new[] { audio.gameObject, input.gameObject })
        {
            // Tabs are named AudioTab and InputTab; each click shows only its own page, and each
            // closure has its own copy of shown.
            Add<Button>(shown.name + "Tab", window).onClick.AddListener(() =>
            {
                audio.gameObject.SetActive(shown == audio.gameObject);
                input.gameObject.SetActive(shown == input.gameObject);
            });
        }

        // Back calls the settings window's own Back method.
        Add<Button>("Back", window).onClick.AddListener(settings.Back);
    }

    /// <summary>A recipe card's unlock button, on the image that a pointer hits.</summary>
    private static Button UnlockButton(Transform card)
    {
        var image = Add<Image>("Unlock", card);
        // The image is 400 by 120 and sits 60 units below the card's anchor; the Button goes on
        // that image's object, so a pointer has to hit this area.
        image.rectTransform.sizeDelta = new Vector2(400f, 120f);
        image.rectTransform.anchoredPosition = new Vector2(0f, -60f);
        return image.gameObject.AddComponent<Button>();
    }
}
