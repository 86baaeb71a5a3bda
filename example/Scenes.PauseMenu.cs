/*
 * The kitchen screen's pause menu, with the save and load window and the tutorial-step screen it
 * opens.
 */
using System.Collections.Generic;
using CS.GUI;
using CS.GUI.Popups;
using CS.Quests;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneBuilding;

public static partial class Scenes
{
    /// <summary>
    /// Builds the pause menu and the windows it opens as children of the kitchen canvas, then hands
    /// the menu a button layout per game state and one wired button per button type.
    /// </summary>
    private static void BuildPauseMenu(GUIKitchen gui)
    {
        gui.uiDim = Object("Dim", gui.transform, false);
        Add<QuestsPanel>("Quests", gui.transform);
        Add<GUILoadTutorialPhase>("LoadTutorialPhase", gui.transform);
        var saveLoad = Add<GUISaveLoad>("SaveLoad", gui.transform);
        // The save entry template is a prefab holding a Button with a Name text child, and it is
        // handed to the save and load window as saveChoiceTemplate.
        var saveChoice = Engine.CreatePrefab("SaveChoice", typeof(RectTransform)).AddComponent<Button>();
        Add<Text>("Name", saveChoice.transform);
        // The new-save-name popup is looked up among the canvas's children, inactive ones
        // included, so it has to be built under the canvas before this method runs.
        saveLoad.Set("newSaveNamePopup", gui.GetComponentInChildren<GUINewSaveNamePopup>(true))
            .Set("savesList", Object("Saves", saveLoad.transform).transform)
            .Set("saveChoiceTemplate", saveChoice);
        AddButton("Back", saveLoad.transform).onClick.AddListener(saveLoad.Back);

        var pause = Add<GUIPauseMenu>("PauseMenu", gui.transform, false);
        // blockInput is set before the menu is stored in gui.pauseMenu, so the kitchen GUI holds a
        // menu that is already configured.
        pause.blockInput = true;
        gui.pauseMenu = pause;
        // The configuration maps a game state to the ordered list of button types shown for it;
        // Career gets eight, ending with ExitGame.
        var configuration = ScriptableObject.CreateInstance<GUIPauseMenuButtonsConfgiuration>();
        configuration.configurations.Add(new GUIPauseMenuButtonsConfgiuration.GameStateButtons
        {
            gameState = GameState.Career,
            buttons = new List<GUIPauseMenuButtonType>
            {
                GUIPauseMenuButtonType.Resume, GUIPauseMenuButtonType.SaveGame, GUIPauseMenuButtonType.LoadGame,
                GUIPauseMenuButtonType.LoadTutorial, GUIPauseMenuButtonType.Settings, GUIPauseMenuButtonType.BackToGameModes,
                GUIPauseMenuButtonType.BackToMenu, GUIPauseMenuButtonType.ExitGame,
            },
        });

        // The baking layouts are added to the same configuration object before it is handed to the
        // menu at the end.
        AddBakingPauseButtons(configuration);

        // Each button type is paired with the menu method its click calls; ExitGame has no pair
        // here and is wired through the separate Exit button below.
        var actions = new (GUIPauseMenuButtonType type, UnityAction action)[]
        {
            (GUIPauseMenuButtonType.Resume, pause.BackToGame),
            (GUIPauseMenuButtonType.SaveGame, pause.OpenSave),
            (GUIPauseMenuButtonType.LoadGame, pause.OpenLoad),
            (GUIPauseMenuButtonType.LoadTutorial, pause.OpenLoadTutorial),
            (GUIPauseMenuButtonType.Settings, pause.OpenSettings),
            (GUIPauseMenuButtonType.BackToGameModes, pause.ActionBackToGameModes),
            (GUIPauseMenuButtonType.BackToMenu, pause.ActionBackToMenu),
            (GUIPauseMenuButtonType.BakingTutorials, pause.ShowBakingTutorialsWindow),
        };
        // Each pair gives a child named after its enum value, such as "Resume", holding both a
        // GUIPauseMenuButton and a Button; its type and that Button are stored on it through Set.
        foreach (var (type, action) in actions)
        {
            var menuButton = Add<GUIPauseMenuButton>(type.ToString(), pause.transform);
            var button = menuButton.gameObject.AddComponent<Button>();
            button.onClick.AddListener(action);
            menuButton.Set("menuButtonType", type).Set("button", button);
        }

        var exit = Add<Button>("Exit", pause.transform);
        exit.onClick.AddListener(pause.ExitGame);
        pause.Set("pauseMenuButtonsConfgiuration", configuration)
            .Set("muteToggle", Add<Toggle>("Mute", pause.transform))
            .Set("exitButton", exit);
    }
}
