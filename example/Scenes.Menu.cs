/*
 * The main menu scene: the menu's screens, with the game-modes window and its standard career
 * mode, whose play button starts the standard kitchen.
 */
using System.Collections.Generic;
using CS.GUI;
using CS.GUI.GameModes;
using CS.GUI.Leaderboards;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilding;

public static partial class Scenes
{
    private static void BuildMenu()
    {
        Add<UnityEngine.EventSystems.EventSystem>("EventSystem");
        var menu = Add<GUIMenu>("Menu");
        menu.gameObject.AddComponent<Canvas>();
        Transform m = menu.transform;
        menu.MainMenuUI = Add<GUIMainMenu>("MainMenu", m, false);

        GameObject buttonPrefab = Engine.CreatePrefab("GameModeButton", typeof(RectTransform));
        var modeButton = buttonPrefab.AddComponent<GUIGameModeButton>();
        var icon = Add<Image>("Icon", buttonPrefab.transform);
        var button = buttonPrefab.AddComponent<Button>();
        modeButton.Set("button", button)
            .Set("image", icon)
            .Set("iconSwitcher", Add<SelectedDeselectedSpriteSwitcher>("IconSwitcher", buttonPrefab.transform).Set("image", icon))
            .Set("gameModeName", Add<AutoLocalizedText>("Name", buttonPrefab.transform));
        button.onClick.AddListener(modeButton.ShowGameViewAction);

        var window = Add<GUIGameModesWindow>("GameModes", m);
        menu.GameModesUI = window;
        var career = Add<GUIGameMode>("Career", window.transform);
        var data = ScriptableObject.CreateInstance<GameModeData>();
        data.nameLocID = "gamemode_career";
        data.descriptionLocID = "gamemode_career_desc";
        data.banner = new Sprite("banner_career");
        var description = Add<TMPPack>("Description", career.transform);
        description.Set("texts", new List<TMP_Text> { Add<TextMeshProUGUI>("Text", description.transform) });
        var play = AddTextButton("Play", career.transform);
        career.Set("gameType", GameState.Career)
            .Set("gameModeData", data)
            .Set("content", Add<CanvasGroup>("Content", career.transform, false))
            .Set("banner", Add<Image>("Banner", career.transform))
            .Set("descriptionText", description)
            .Set("playButton", play)
            .Set("selectables", new List<Selectable>());
        career.OnPlay = new GUIGameMode.OnPlayGameModeEvent();
        career.OnPlay.AddListener(() => window.BaseCareer(Kitchen));

        window.Set("btnPrefab", modeButton)
            .Set("contentParent", Add<RectTransform>("Buttons", window.transform))
            .Set("gameModes", new List<GUIGameMode> { career })
            .Set("selectionController", Add<GUIButtonGroup>("Selection", window.transform))
            .Set("scrollTracker", new GUIJoystickScrollViewUpdater().Set("scrollRect", Add<ScrollRect>("Scroll", window.transform)))
            .Set("kitchenSelectionElements", new RectTransform[0])
            .Set("cookSchool", Add<GUICookSchool>("CookSchool", m, false))
            .Set("leaderboards", Add<GUILeaderboards>("Leaderboards", m, false))
            .Set("superhotUI", Add<GUISuperhot>("Superhot", m, false));
        Add<OpenGameModes>("Open", m);
    }

    /// <summary>The menu opens on the game modes.</summary>
    private class OpenGameModes : MonoBehaviour
    {
        private void Start()
        {
            GUIMenu.Me.OpenGameModes();
        }
    }
}
