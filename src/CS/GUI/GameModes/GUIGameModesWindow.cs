/*
 * Runs the game-mode menu: it spawns one button per configured mode, tracks which mode is current,
 * and launches the chosen game or sub-screen. When the window is first built, InitView creates the
 * buttons and hands each mode its button together with OnGameModeChanged as the selection
 * callback. Show re-clicks the remembered mode one frame later so that its panel opens again.
 * Every launch method hides this window and clears UI focus before it starts a game through
 * GameManager. Cook school, leaderboards and the special mode open their own screens instead, and
 * those screens' back actions re-show this window and select the same mode again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LanleTix;
using static Localization;

namespace CS.GUI.GameModes
{
    public class GUIGameModesWindow : GUISingleInitWindow
    {
        [SerializeField]
        private GUIGameModeButton btnPrefab;

        [SerializeField]
        private RectTransform contentParent;

        [SerializeField]
        private List<GUIGameMode> gameModes;

        [SerializeField]
        private GUIButtonGroup selectionController;

        [SerializeField]
        private GUIJoystickScrollViewUpdater scrollTracker;

        [SerializeField]
        private RectTransform[] kitchenSelectionElements;

        [SerializeField]
        private GUI.GUICookSchool cookSchool;

        [SerializeField]
        private CS.GUI.Leaderboards.GUILeaderboards leaderboards;

        [SerializeField]
        private GUISuperhot superhotUI;

        /// <summary>
        /// Filled in the same order as gameModes, so an index into this list matches the index of
        /// the mode that owns that button.
        /// </summary>
        List<GUIGameModeButton> spawnedElements = new List<GUIGameModeButton>();

        public GUIGameMode CurrentGameMode { get; private set; }

        /// <summary>
        /// With mouse or keyboard, the base update and scroll tracking always run. With a joystick
        /// they run only while one of the mode buttons has focus. When focus is elsewhere, pressing
        /// UI cancel moves it back to the current mode's button.
        /// </summary>
        protected override void Update()
        {
            if(!Game.Input.JoystickControl)
            {
                base.Update();

                scrollTracker.Update(spawnedElements.Select(x => x.gameObject), false);
            }
            else
            {
                if(spawnedElements.Any(x => EventSystem.current.currentSelectedGameObject == x.gameObject))
                {
                    base.Update();

                    scrollTracker.Update(spawnedElements.Select(x => x.gameObject), false);
                }
                else
                {
                    if (Game.Input.UICancel.GetButtonDown())
                    {
                        EventSystem.current.SetSelectedGameObject(CurrentGameMode.SelectionButton.gameObject);
                    }
                }
            }
        }

        protected override void InitView()
        {
            base.InitView();

            // Each mode receives its freshly spawned button and the change callback, so clicking a
            // mode later reports back through OnGameModeChanged.
            foreach(var mode in gameModes)
            {
                var button = Instantiate(btnPrefab, contentParent);
                spawnedElements.Add(button);

                mode.Init(button, OnGameModeChanged);
            }

            // Makes the first spawned button the group's default, so gameModes needs at least one
            // entry here.
            selectionController.InitDynamically(spawnedElements.Select(x => x.gameObject).ToList(), spawnedElements[0].gameObject);

            // Navigation links are built on the next frame through the coroutine helper rather
            // than straight after spawning.
            Game.Coroutines.StartWaitForNextFrame(() => SetUpNavigation());
        }

        /// <summary>
        /// Hides the previous mode's panel only when a different mode is picked, so re-clicking the
        /// current mode leaves it open. Then it shows or hides the kitchen-selection elements
        /// according to whether the new mode allows picking a kitchen.
        /// </summary>
        private void OnGameModeChanged(GUIGameMode selectedGameMode)
        {
            if(CurrentGameMode != null && CurrentGameMode != selectedGameMode)
            {
                CurrentGameMode.Hide();
            }

            CurrentGameMode = selectedGameMode;

            foreach(var element in kitchenSelectionElements.Select(e => e.gameObject))
            {
                element.SetActive(CurrentGameMode.IsKitchenSelectionAvailable);
            }

        }
        public override void Show(Action onBack, Action onHide)
        {
            base.Show(onBack, onHide);

            // Falls back to the first configured mode the first time the window opens, when no
            // mode has been chosen yet.
            var startMode = CurrentGameMode ? CurrentGameMode : gameModes[0];
            // Clearing the current mode makes the null check in OnGameModeChanged skip hiding a
            // panel when the deferred click below reselects startMode.
            CurrentGameMode = null;

            Game.Coroutines.StartWaitForNextFrame(() =>
            {
                EventSystem.current.SetSelectedGameObject(startMode.SelectionButton.gameObject);
                // Invoking the button's onClick runs the same path as a real click, so the mode's
                // panel opens through the normal selection callback.
                EventSystem.current.currentSelectedGameObject.GetComponent<Button>().onClick.Invoke();
            });
        }

        /// <summary>
        /// When no back callback was supplied, going back closes this window and returns to the
        /// main menu.
        /// </summary>
        public override void BackToPrevious()
        {
            if(OnBack != null)
            {
                base.BackToPrevious();
            }
            else
            {
                Hide();
                GUIMenu.Me.MainMenuUI.Show();
            }
        }

        public override void Hide()
        {
            base.Hide();

            if(CurrentGameMode != null)
            {
                CurrentGameMode.Hide();
            }
        }

        public void SetUpNavigation()
        {
            var bts = new List<Selectable>();
            foreach (var s in spawnedElements)
            {
                bts.Add(s.GetComponent<Button>());
            }

            // Only the spawned mode buttons take part in the automatic navigation, so directional
            // input moves between modes only.
            bts.ToArray().SetAutoNavigation(true);
        }

        /// <summary>
        /// Waits one frame, then compares the current mode's button index with the requested index.
        /// If they differ, it focuses and clicks the button at that index. Example: if the current
        /// mode sits at index 0 and index 2 is requested, button 2 is selected and clicked. If
        /// index 2 is requested while it is already current, nothing happens.
        /// </summary>
        public void CheckIfGameModeIsSelected(int index)
        {
            Game.Coroutines.StartWaitForNextFrame( () =>
                {
                    if(spawnedElements.IndexOf(CurrentGameMode.SelectionButton) != index)
                    {
                        EventSystem.current.SetSelectedGameObject(spawnedElements[index].gameObject);
                        EventSystem.current.currentSelectedGameObject.GetComponent<Button>().onClick.Invoke();
                    }
                }
            );
        }

        public void CheckIfGameModeIsSelected(GameState gameType)
        {
            // Uses the button of the first mode whose GameModeType matches, then converts it to a
            // position in spawnedElements.
            var index = spawnedElements.IndexOf(gameModes.Find(x => x.GameModeType == gameType).SelectionButton);
            CheckIfGameModeIsSelected(index);
        }

        public GUI.GUICookSchool CookSchoolUI
        {
            get { return cookSchool; }
        }

        public CS.GUI.Leaderboards.GUILeaderboards LeaderboardsUI
        {
            get { return leaderboards; }
        }

        public GUISuperhot SuperhotUI
        {
            get
            {
                return superhotUI;
            }
        }

        public void CookSchool()
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            Singleton<AnalyticsManager>.Me?.OnGameModeSelected(GameState.CookingSchool);

            // The back callback re-shows this window with the same back and hide callbacks it was
            // opened with, then makes sure the cook-school mode is selected again.
            CookSchoolUI.Show(()=>
            {
                Show(OnBack, OnHide);
                CheckIfGameModeIsSelected(GameState.CookingSchool);
            }, null);
        }

        public void BaseCareer(string kitchenId, int levelStart = 0, int difficulty = -1, bool startTutorial = false)
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            // The null-conditional call skips analytics when no AnalyticsManager instance exists.
            Singleton<AnalyticsManager>.Me?.OnGameModeSelected(GameState.Career);
            GameManager.Me.StartBaseCareer(kitchenId, levelStart, difficulty, startTutorial, true, true);
        }

        public void FoodNetwork(string kitchenId, int timeInMinutes, int starsTarget, bool useClassicRecipes, bool tutorial, Action onComplete = null)
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            Singleton<AnalyticsManager>.Me?.OnGameModeSelected(GameState.FoodNetwork);
            GameManager.Me.StartFoodNetwork(kitchenId, timeInMinutes, starsTarget, useClassicRecipes, tutorial, true);
        }

        public void ChristmasDinner(string kitchenID,  ChristmasDinnerData christmasDinnerData)
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            Singleton<AnalyticsManager>.Me?.OnGameModeSelected(GameState.ChristmasDinner);
            GameManager.Me.StartChristmasDinner(kitchenID, christmasDinnerData, true);
        }

        public void Baking(String kitchenID = "BakingKitchen", bool tutorialActive = false)
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            GameManager.Me.StartBaking(kitchenID, tutorialActive, true);
        }

        public void Pizza(String kitchenID = "PizzaKitchen", bool tutorialActive = false)
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            GameManager.Me.StartPizza(kitchenID, tutorialActive, true);
        }

        public void Shelter(String kitchenID = "ShelterKitchen", bool tutorialActive = false, bool fastDeliveryActive = true)
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            GameManager.Me.StartShelter(kitchenID, tutorialActive, fastDeliveryActive, true, true);
        }

        public void BaseSandboxGame(string kitchenId)
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            Singleton<AnalyticsManager>.Me?.OnGameModeSelected(GameState.Sandbox);

            GameManager.Me.StartBaseSandbox(kitchenId, null, true);
        }

        public void BakingSandboxGame(string kitchenId)
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            Singleton<AnalyticsManager>.Me?.OnGameModeSelected(GameState.BakingSandbox);

            GameManager.Me.StartBakingSandbox(kitchenId, null, true);
        }

        public void PizzaSandboxGame(string kitchenId)
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            Singleton<AnalyticsManager>.Me?.OnGameModeSelected(GameState.PizzaSandbox);

            // Reads the stored oven setting before the game starts, defaulting to 1.
            int ovenSetting = PlayerPrefs.GetInt("pizza_sandbox_oven_setupPref", 1);

            // The callback writes the captured value back to the same key when GameManager invokes
            // it, so the stored oven setting returns to what it was at launch. For example, if the
            // key held 1 at launch and was set to 0 later, running the callback restores it to 1.
            GameManager.Me.StartPizzaSandbox(kitchenId, () => PlayerPrefs.SetInt("pizza_sandbox_oven_setupPref", ovenSetting), true);
        }

        public void ShelterSandboxGame(string kitchenId)
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            Singleton<AnalyticsManager>.Me?.OnGameModeSelected(GameState.ShelterSandbox);

            GameManager.Me.StartShelterSandbox(kitchenId, true);
        }

        public void Leaderboards()
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            Singleton<AnalyticsManager>.Me?.OnGameModeSelected(GameState.Leaderboards);

            // Like the cook school, the leaderboards screen returns here and reselects the
            // leaderboards mode when the player goes back.
            LeaderboardsUI.Show(() => {
                Show(OnBack, OnHide);
                CheckIfGameModeIsSelected(GameState.Leaderboards);
            }, null);
        }

        public void SuperhotMode()
        {
            Hide();

            EventSystem.current.SetSelectedGameObject(null);

            Singleton<AnalyticsManager>.Me?.OnGameModeSelected(GameState.SuperhotMode);

            SuperhotUI.Show(() => {
                Show(OnBack, OnHide);
                CheckIfGameModeIsSelected(GameState.SuperhotMode);
            }, null);
        }
    }
}
