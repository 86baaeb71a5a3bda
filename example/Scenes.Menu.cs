/*
 * The main menu scene: the menu's screens, with the game-modes window holding one panel for each
 * configured mode (the career first, whose play button starts the standard kitchen), and the
 * screens that cook school, leaderboards and the special mode open. Also the modes' configuration:
 * the kitchens with the modes each supports, and the Christmas dinner's ranges.
 */
using System.Collections.Generic;
using CS.GUI;
using CS.GUI.GameModes;
using CS.GUI.Leaderboards;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WIUtils;
using static SceneBuilding;

public static partial class Scenes
{
    /// <summary>
    /// The two text values shared by every Off/On arrow: the tutorial and perks choices and the
    /// extra-setting templates.
    /// </summary>
    private static readonly string[] OffOn = { "Off", "On" };

    /// <summary>The scene Food Network's play loads by this name: the standard kitchen.</summary>
    public const string FoodNetworkKitchen = "FoodNetworkKitchen";

    /// <summary>
    /// Builds the menu as follows. Play on the main menu opens the game-modes window. One shared
    /// button prefab represents each mode. The window's panels are built one at a time, each of
    /// them filling its own controls list. The cook school, leaderboards and special-mode screens
    /// are created last.
    /// </summary>
    private static void BuildMenu()
    {
        Add<UnityEngine.EventSystems.EventSystem>("EventSystem");
        var menu = Add<GUIMenu>("Menu");
        menu.gameObject.AddComponent<Canvas>();
        Transform m = menu.transform;
        menu.MainMenuUI = Add<GUIMainMenu>("MainMenu", m, false);
        menu.MainMenuUI.blockInput = true;
        menu.MainMenuUI.gameObject.AddComponent<Canvas>();
        AddButton("Play", menu.MainMenuUI.transform).onClick.AddListener(menu.OpenGameModes);
        Add<GUIToggleOnOff>("Toggle", m).Set("_loadGUI", Object("LoadScreen", m, false));
        // The KitchenInput is a sibling under the menu and is given to the services component.
        Add<KitchenServicesComponent>("KitchenServices", m).Set("kitchenInput", Add<KitchenInput>("KitchenInput", m));

        // The Icon image is used twice: it is the button's image and also the image the
        // selected/deselected switcher swaps.
        GameObject buttonPrefab = Engine.CreatePrefab("GameModeButton", typeof(RectTransform));
        var modeButton = buttonPrefab.AddComponent<GUIGameModeButton>();
        var icon = Add<Image>("Icon", buttonPrefab.transform);
        var button = buttonPrefab.AddComponent<Button>();
        modeButton.Set("button", button)
            .Set("image", icon)
            .Set("iconSwitcher", Add<SelectedDeselectedSpriteSwitcher>("IconSwitcher", buttonPrefab.transform).Set("image", icon))
            .Set("gameModeName", Add<AutoLocalizedText>("Name", buttonPrefab.transform));
        // Clicking the button runs ShowGameViewAction on its own GUIGameModeButton.
        button.onClick.AddListener(modeButton.ShowGameViewAction);

        var window = Add<GUIGameModesWindow>("GameModes", m);
        menu.GameModesUI = window;
        Transform w = window.transform;

        var career = Mode<GUIGameMode>("Career", GameState.Career, w, out _);
        // Play in the career passes Kitchen, the same id that the configuration lists with the
        // career mode.
        career.OnPlay.AddListener(() => window.BaseCareer(Kitchen));

        // The sandbox's controls are added at the end of this block, once the kitchen arrows and
        // both templates exist. The order is the arrows, then template 0, then template 1.
        var sandbox = Mode<GUISandboxGameMode>("Sandbox", GameState.Sandbox, w, out var controls);
        var kitchenSelection = Add<GUIKitchenSceneSelection>("KitchenSelection", sandbox.transform);
        kitchenSelection.Set("arrows", Arrows<GUISettingsArrows>("Arrows", kitchenSelection.transform));
        var extraSettings = Add<GUIGameModeExtraSettings>("ExtraSettings", sandbox.transform);
        var templates = new List<GUISettingsArrowsCustomizable>();
        for (int i = 0; i < 2; i++)
        {
            var template = Arrows<GUISettingsArrowsCustomizable>("Setting" + i, extraSettings.transform, OffOn);
            templates.Add(template.Set("nameText", Add<Text>("Name", template.transform)));
        }

        // Attached only to the kitchen id "PizzaKitchen", the pizza kitchen's id in the kitchens
        // configuration.
        var ovenSetting = new GameModeExtraSettingsPrefLoc().Set("key", "pizza_sandbox_oven_setupPref").Set("value", "sandbox_oven_setup").Set("defaultValue", 1);
        extraSettings.Set("settings", templates)
            .Set("gameModeToSettingNameIDs", new List<GameModeExtraSettingsData>
            {
                new GameModeExtraSettingsData().Set("kitchenID", "PizzaKitchen").Set("gamemodePrefs", new List<GameModeExtraSettingsPrefLoc> { ovenSetting }),
            });
        sandbox.Set("sceneSelection", kitchenSelection).Set("extraSettings", extraSettings);
        controls.AddRange(new Selectable[] { kitchenSelection.Arrows, templates[0], templates[1] });

        // Each Mode call with out replaces controls with the new panel's list. Every AddControls
        // call must therefore come before the next Mode call, or its controls land in the wrong
        // panel.
        var foodNetwork = Mode<GUIFoodNetworkGameMode>("FoodNetwork", GameState.FoodNetwork, w, out controls);
        foodNetwork.Set("recipesSelection", Arrows<GUISettingsArrows>("Recipes", foodNetwork.transform))
            .Set("timeSelection", WholeSlider("Time", foodNetwork.transform))
            .Set("starsSelection", WholeSlider("Stars", foodNetwork.transform))
            .Set("tutorialSelection", Arrows<GUISettingsArrows>("Tutorial", foodNetwork.transform, OffOn));
        // AddControls looks up the children by these names, so they must match the names used just
        // above. An unmatched name makes Find return null and the call throws.
        AddControls(controls, foodNetwork.transform, "Recipes", "Time", "Stars", "Tutorial");

        var christmas = Mode<GUIChristmasDinnerGameMode>("ChristmasDinner", GameState.ChristmasDinner, w, out controls);
        christmas.Set("gameTimeSelection", WholeSlider("GameTime", christmas.transform))
            .Set("cardboardsNumberSelection", WholeSlider("Cardboards", christmas.transform))
            .Set("tutorialSelection", Arrows<GUISettingsArrows>("Tutorial", christmas.transform, OffOn));
        AddControls(controls, christmas.transform, "GameTime", "Cardboards", "Tutorial");

        // The cook school panel has no controls of its own. Its play button opens the window's
        // cook school screen.
        var cookSchool = Mode<GUIGameMode>("CookSchool", GameState.CookingSchool, w, out _);
        cookSchool.OnPlay.AddListener(window.CookSchool);

        var leaderboards = Mode<GUILeaderboardsGameMode>("Leaderboards", GameState.Leaderboards, w, out controls);
        leaderboards.Set("tutorialSelection", Arrows<GUISettingsArrows>("Tutorial", leaderboards.transform, OffOn))
            .Set("perksSelection", Arrows<GUISettingsArrows>("Perks", leaderboards.transform, OffOn));
        AddControls(controls, leaderboards.transform, "Tutorial", "Perks");

        var superhot = Mode<GUISuperhotMode>("Superhot", GameState.SuperhotMode, w, out controls);
        superhot.Set("tutorialSelection", Arrows<GUISettingsArrows>("Tutorial", superhot.transform, OffOn));
        AddControls(controls, superhot.transform, "Tutorial");

        var modes = new List<GUIGameMode> { career, sandbox, foodNetwork, christmas, cookSchool, leaderboards, superhot };
        // Adds the three add-on panels after the seven fixed ones, for ten in total. The Shelter
        // panel's tutorial arrows go into a TutorialRow child, which is also set as its
        // tutorialSelectionParent. The other two panels hold their arrows directly.
        foreach (GameState addOn in new[] { GameState.Baking, GameState.Pizza, GameState.Shelter })
        {
            GUIGameMode mode = addOn == GameState.Baking ? Mode<GUIBakingGameMode>("Baking", addOn, w, out controls)
                : addOn == GameState.Pizza ? Mode<GUIPizzaGameMode>("Pizza", addOn, w, out controls)
                : Mode<GUIShelterGameMode>("Shelter", addOn, w, out controls);
            Transform tutorialParent = mode is GUIShelterGameMode ? Object("TutorialRow", mode.transform).transform : mode.transform;
            mode.Set("tutorialSelection", Arrows<GUISettingsArrows>("Tutorial", tutorialParent, OffOn));
            if (mode is GUIShelterGameMode)
            {
                mode.Set("tutorialSelectionParent", tutorialParent.gameObject);
            }

            // Find searches only direct children, so for Shelter it has to search the row, not the
            // panel.
            controls.Add(tutorialParent.Find("Tutorial").GetComponent<Selectable>());
            modes.Add(mode);
        }

        // The game modes list keeps the order the panels were built in, with the career first. The
        // three screens are created under the menu, not under the window.
        window.Set("btnPrefab", modeButton)
            .Set("contentParent", Add<RectTransform>("Buttons", w))
            .Set("gameModes", modes)
            .Set("selectionController", Add<GUIButtonGroup>("Selection", w))
            .Set("scrollTracker", new GUIJoystickScrollViewUpdater().Set("scrollRect", Add<ScrollRect>("Scroll", w)))
            .Set("kitchenSelectionElements", new RectTransform[0])
            .Set("cookSchool", Screen<GUICookSchool>("CookSchool", m))
            .Set("leaderboards", Screen<GUILeaderboards>("Leaderboards", m))
            .Set("superhotUI", Screen<GUISuperhot>("Superhot", m));
        // Added last so the menu opens on the game modes once its Start runs.
        Add<OpenGameModes>("Open", m);
    }

    /// <summary>
    /// A mode's panel: its data (name, description, banner), description text, content and play
    /// button; the controls list is what its navigation runs through, filled by the caller.
    /// </summary>
    private static T Mode<T>(string name, GameState type, Transform window, out List<Selectable> controls) where T : GUIGameMode
    {
        // Derives the mode's names from its name. "Career" gives the localization ids
        // "gamemode_career" and "gamemode_career_desc" and the sprites "icon_Career",
        // "icon_Career_highlight" and "banner_Career". Only the localization ids are lowercased.
        // The career alone also gets a German banner.
        var mode = Add<T>(name, window);
        var data = ScriptableObject.CreateInstance<GameModeData>();
        data.nameLocID = "gamemode_" + name.ToLowerInvariant();
        data.descriptionLocID = data.nameLocID + "_desc";
        data.icon = new Sprite("icon_" + name);
        data.iconHighlight = new Sprite("icon_" + name + "_highlight");
        data.banner = new Sprite("banner_" + name);
        if (type == GameState.Career)
        {
            data.localizedBannerSprites.Add(new SerializablePair<SystemLanguage, Sprite>().Set("key", SystemLanguage.German).Set("value", new Sprite("banner_Career_German")));
        }

        var description = Add<TMPPack>("Description", mode.transform);
        description.Set("texts", new List<TMP_Text> { Add<TextMeshProUGUI>("Text", description.transform) });
        // Each call makes a new list, hands it to the panel as its selectables and returns it
        // through out, so the caller fills that same list afterwards.
        controls = new List<Selectable>();
        mode.Set("gameType", type)
            .Set("gameModeData", data)
            .Set("content", Add<CanvasGroup>("Content", mode.transform, false))
            .Set("banner", Add<Image>("Banner", mode.transform))
            .Set("descriptionText", description)
            .Set("playButton", AddTextButton("Play", mode.transform))
            .Set("selectables", controls);
        // A new OnPlay event is assigned here, so callers must add their listeners after Mode
        // returns, as the career and cook school panels do.
        mode.OnPlay = new GUIGameMode.OnPlayGameModeEvent();
        return mode;
    }

    /// <summary>Arrows for a choice, with the buttons that step it.</summary>
    private static T Arrows<T>(string name, Transform parent, params string[] values) where T : GUISettingsArrows
    {
        // With no values given, the arrows get an empty value list, as the kitchen-selection and
        // recipe arrows do. The Previous and Next buttons step the choice.
        var arrows = Add<T>(name, parent);
        arrows.Set("valueText", Add<Text>("Value", arrows.transform)).Set("textValues", values);
        Add<Button>("Previous", arrows.transform).onClick.AddListener(arrows.Previous);
        Add<Button>("Next", arrows.transform).onClick.AddListener(arrows.Next);
        return arrows;
    }

    /// <summary>
    /// Only whole numbers are allowed. The slider's range is not set here.
    /// </summary>
    private static Slider WholeSlider(string name, Transform parent)
    {
        var slider = Add<Slider>(name, parent);
        slider.wholeNumbers = true;
        return slider;
    }

    private static void AddControls(List<Selectable> controls, Transform mode, params string[] names)
    {
        foreach (string name in names)
        {
            controls.Add(mode.Find(name).GetComponent<Selectable>());
        }
    }

    /// <summary>A screen the menu opens instead of a game; its Back button goes back.</summary>
    private static T Screen<T>(string name, Transform parent) where T : GUISingleInitWindow
    {
        // The screen's Back button calls BackToPrevious on the screen.
        var screen = Add<T>(name, parent, false);
        AddTextButton("Back", screen.transform).onClick.AddListener(screen.BackToPrevious);
        return screen;
    }

    /// <summary>
    /// The kitchens with the modes each is played in (the standard one in the career, the sandbox
    /// and the Christmas dinner, each add-on's in its mode and its sandbox), and the Christmas
    /// dinner's settings.
    /// </summary>
    private static void BuildGameModesConfiguration(Configurations configurations)
    {
        // Each GameModes initializer adds its modes to the list that KitchenData already holds.
        // The standard kitchen supports the career, the sandbox and the Christmas dinner, and the
        // Food Network kitchen supports only its own mode.
        configurations.Common.Kitchens = new List<KitchenData>
        {
            new KitchenData { ID = Kitchen, NameLocID = "kitchen_BaseKitchen", GameModes = { GameState.Career, GameState.Sandbox, GameState.ChristmasDinner } },
            new KitchenData { ID = "BakingKitchen", NameLocID = "kitchen_BakingKitchen", GameModes = { GameState.Baking, GameState.BakingSandbox } },
            new KitchenData { ID = "PizzaKitchen", NameLocID = "kitchen_PizzaKitchen", GameModes = { GameState.Pizza, GameState.PizzaSandbox } },
            new KitchenData { ID = "ShelterKitchen", NameLocID = "kitchen_ShelterKitchen", GameModes = { GameState.Shelter, GameState.ShelterSandbox } },
            new KitchenData { ID = FoodNetworkKitchen, NameLocID = "kitchen_FoodNetworkKitchen", GameModes = { GameState.FoodNetwork } },
        };

        // Each default lies inside its range: game time 15 to 60 with a default of 30, and
        // cardboards 3 to 12 with a default of 6.
        var christmas = ScriptableObject.CreateInstance<ChristmasDinnerConfigurationData>();
        christmas.KitchenID = Kitchen;
        christmas.MinGameTime = 15;
        christmas.MaxGameTime = 60;
        christmas.DefaultGameTime = 30;
        christmas.MinCardboardsNumber = 3;
        christmas.MaxCardboardsNumber = 12;
        christmas.DefaultCardboardsNumber = 6;
        configurations.ChristmasDinner = christmas;
    }

    /// <summary>The menu opens on the game modes.</summary>
    private class OpenGameModes : MonoBehaviour
    {
        private void Start()
        {
            // Relies on GUIMenu.Me being set by the time this Start runs.
            GUIMenu.Me.OpenGameModes();
        }
    }
}
