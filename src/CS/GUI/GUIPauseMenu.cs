/*
 * Runs the in-game pause window: opening it freezes time, switches to menu music, dims the kitchen
 * UI and shows only the buttons the current game state allows. While it is open it listens for
 * saves and controller changes. Update returns to play on cancel unless Blocked is set or a popup
 * is up. Sub-windows are opened by hiding this one and passing Show as a callback. Leaving to the
 * main menu asks for confirmation only when no save happened since the menu was last opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CS.GUI.Popups;
using CS.Quests;
using Rewired;
using Shelter;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using WIUtils;

namespace CS.GUI
{
	public class GUIPauseMenu : GUIGenericWindow 
	{
		#region Pouep Strings

		/// <summary>
		/// PlayerPrefs key holding the mute toggle as 1 (muted) or 0; a missing key reads as
		/// unmuted.
		/// </summary>
		private const string mutePrefID = "MenuPauseMutePref";
		#endregion PopupStrings
		#region PublicFields

		[SerializeField] private GUIPauseMenuButtonsConfgiuration pauseMenuButtonsConfgiuration;
		[SerializeField] private Toggle muteToggle;
		[SerializeField] private Button exitButton;
		/// <summary>
		/// Set while a confirmation popup from this menu is open, so Update ignores cancel and
		/// OpenWindow refuses to reopen.
		/// </summary>
		public bool Blocked;


		#endregion

		#region PrivateFields
		/// <summary>
		/// Reset to false on every OpenWindow and set by the Saved event, so it means saved since
		/// the menu was last opened, not since the game started.
		/// </summary>
		private bool GameSavedDuringThisSession { get; set; }
		private bool _isAppQuiting;
		private bool initialized;
		private GUIPauseMenuButton[] pauseMenuButtons;

		#endregion
		/// <summary>
		/// Runs once, lazily from OpenWindow. It caches child buttons, including inactive ones, so
		/// hidden buttons can be re-enabled later. The mute listener is added before the stored
		/// value is read, so a stored mute is applied at once.
		/// </summary>
		private void Init()
		{
			if (initialized)
			{
				return;
			}
			pauseMenuButtons = GetComponentsInChildren<GUIPauseMenuButton>(true);
			muteToggle.onValueChanged.AddListener(OnMuteToggleValueChanged);
			muteToggle.isOn = PlayerPrefs.GetInt(mutePrefID, 0) == 1;
			initialized = true;
		}

		private void Update()
		{
			if (Blocked)
			{
				return;
			}
			if (Game.Input.UICancel.GetButtonDown() && !GUIPopup.AnyPopupActive)
			{
				BackToGame();
			}
		}

		#region Window
		public override void OpenWindow()
		{
			// Refuses to open during checkout, during time skipping, while blocked or while
			// another window is active.
			if (Blocked || ((CheckoutStand.Me?.DuringCheckout ?? false) || AnyWindowActive || Game.KitchenServices.KitchenInput.TimeSkipping))
			{
				return;
			}
			GameSavedDuringThisSession = false;
			// Unsubscribing before subscribing keeps a single handler even if the window is opened
			// again without CloseWindow in between.
			Game.SaveLoadManager.Saved -= HandleSaveLoadManagerOnSaved;
			Game.SaveLoadManager.Saved += HandleSaveLoadManagerOnSaved;
			Game.Input.OnControllerChanged -= InputOnOnControllerChanged;
			Game.Input.OnControllerChanged += InputOnOnControllerChanged;
			// The quests panel is hidden during any active tutorial; BackToGame shows it again
			// under the same condition.
			if (FirstPlayTutorial.Active || (TemporalSingleton<PizzaTutorialController>.Me != null && TemporalSingleton<PizzaTutorialController>.Me.Active) || Game.CurrentShelterGameService?.Tutorial?.IsActive == true)
			{
				QuestsPanel.Me.ForceHide();
			}
			Init();
			base.OpenWindow();
			GameManager.Me.PauseTime();
			MusicManager.Me.ChangeMusicSource(MusicManager.MusicMode.MainMenu, muteToggle.isOn, muteToggle.isOn);
			Show();
			MusicManager.Me.DecreaseRadio();
			GUIKitchen.Me.ToggleUIDim(true);
			GameState targetPauseMenuConfigurationByGameState = GameManager.Me.GameState;
			List<GUIPauseMenuButtonType> guiPauseMenuButtonTypes = pauseMenuButtonsConfgiuration.GetAllGUIPauseMenuButtonsByGameState(targetPauseMenuConfigurationByGameState);
			foreach (GUIPauseMenuButton guiPauseMenuButton in pauseMenuButtons)
			{
				// Starts from the state's configured list; the rules below run in order, so a
				// later rule overrides an earlier one.
				bool shouldActivate = guiPauseMenuButtonTypes.Contains(guiPauseMenuButton.MenuButtonType);

				// Whatever the configuration says, in Career the load-tutorial button is kept only
				// while the first-play tutorial runs. In Pizza it is forced on while the pizza
				// tutorial runs, and in Shelter it follows the shelter tutorial's IsActive.
				if (targetPauseMenuConfigurationByGameState == GameState.Career && guiPauseMenuButton.MenuButtonType == GUIPauseMenuButtonType.LoadTutorial && !FirstPlayTutorial.Active)
				{
					shouldActivate = false;
				}
				
				if (targetPauseMenuConfigurationByGameState.HasFlag(GameState.Pizza) && guiPauseMenuButton.MenuButtonType == GUIPauseMenuButtonType.LoadTutorial && TemporalSingleton<PizzaTutorialController>.Me != null && TemporalSingleton<PizzaTutorialController>.Me.Active)
				{
					shouldActivate = true;
				}

				if (targetPauseMenuConfigurationByGameState.HasFlag(GameState.Shelter) && guiPauseMenuButton.MenuButtonType == GUIPauseMenuButtonType.LoadTutorial && Game.CurrentShelterGameService != null)
				{
					shouldActivate = Game.CurrentShelterGameService.Tutorial.IsActive;
				}
				
				if (guiPauseMenuButton.MenuButtonType == GUIPauseMenuButtonType.SaveGame)
				{

					// The save button is hidden whenever ChaosTool is active or the save manager
					// has saving disabled.
					if (ChaosTool.ChaosTool.Active || Game.SaveLoadManager.SavingDisabled)
					{
						shouldActivate = false;
					}
				}
				
				guiPauseMenuButton.gameObject.SetActive(shouldActivate);
			}
			List<Selectable> selectables = pauseMenuButtons.Select(x => x.Button).ToList();
			selectables.Add(muteToggle);
			selectables.Add(exitButton);

			// Auto-navigation is wired a frame later, after the SetActive changes above, and skips
			// entries that IsNull reports.
			Game.Coroutines.StartWaitForNextFrame(() =>
			{
				selectables.Where(value => !value.IsNull()).ToArray().SetAutoNavigation();
			});
		}

		private void InputOnOnControllerChanged(ControllerType controllerType)
		{
			// With a joystick the first cached button gets focus, so at least one button must
			// exist; with any other controller the selection is cleared.
			// Not while a window opened from the menu hides it: that window keeps the focus.
			if (gameObject.activeSelf)
				EventSystem.current.SetSelectedGameObject(controllerType == ControllerType.Joystick ? pauseMenuButtons[0].Button.gameObject : null);
			CheckCursor(true);
		}

		public override void CloseWindow()
		{
			// Undoes OpenWindow: it drops both event handlers, resumes time, restores game music
			// and removes the dim.
			base.CloseWindow();
			Game.SaveLoadManager.Saved -= HandleSaveLoadManagerOnSaved;
			Game.Input.OnControllerChanged -= InputOnOnControllerChanged;
			GameManager.Me.UnpauseTime();
			ReturnToGameMusic();
			GUIKitchen.Me.ToggleUIDim(false);
		}
		
		private void Show()
		{
			gameObject.SetActive(true);
			if (Game.Input.JoystickControl)
			{
				EventSystem.current.SetSelectedGameObject(pauseMenuButtons[0].Button.gameObject);
			}
			else
			{
				EventSystem.current.SetSelectedGameObject(null);
			}
			Game.KitchenServices.KitchenInput.SetCursor(Game.Input.JoystickControl, !Game.Input.JoystickControl);
			// Rereading the stored value and calling the handler explicitly reapplies mute even
			// when isOn did not change, because the toggle fires only on a change.
			muteToggle.isOn = PlayerPrefs.GetInt(mutePrefID, 0) == 1;
			OnMuteToggleValueChanged(muteToggle.isOn);
		}

		private void Hide()
		{
			gameObject.SetActive(false);
		}
		
		#endregion

		#region Actions

		private void OnMuteToggleValueChanged(bool isOn)
		{
			PlayerPrefs.SetInt(mutePrefID, isOn ? 1: 0);
			// Stops any coroutine MusicManager is running, so none keeps acting on the music after
			// the instant mute or unmute below.
			MusicManager.Me.StopAllCoroutines();
			if (isOn)
			{
				MusicManager.Me.InstantMute(MusicManager.MusicMode.MainMenu);
			}
			else
			{
				MusicManager.Me.InstantUnmute(MusicManager.MusicMode.MainMenu);
			}
		}
		
		public void BackToMenu(Action onComplete = null)
		{
			// Closes first, so time is resumed and music and dim are restored before QuitToMenu
			// runs with onComplete.
			CloseWindow();
			GUIKitchen.Me.QuitToMenu(onComplete);
		}

		public void ReturnToGameMusic()
		{
			// Skipped while the application is quitting (the flag is set in OnApplicationQuit) or
			// outside a game.
			if (GameManager.DuringGame && !_isAppQuiting)
			{
				MusicManager.Me.StopAllCoroutines();
				MusicManager.Me.ChangeMusicSource(MusicManager.MusicMode.Radio, muteToggle.isOn, false);
			}
		}

		public void BackToGame()
		{
			CloseWindow();
			if (FirstPlayTutorial.Active || (TemporalSingleton<PizzaTutorialController>.Me != null && TemporalSingleton<PizzaTutorialController>.Me.Active) || Game.CurrentShelterGameService?.Tutorial?.IsActive == true)
			{
				QuestsPanel.Me.ForceShow();
			}
		}

		public void OpenLoadTutorial()
		{
			Hide();
			GUILoadTutorialPhase.Me.Show(Show, CloseWindow);
		}

		public void OpenSave()
		{
			Hide();
			if (GUISaveLoad.Me)
			{
				// Unlike OpenLoad, no callback is passed in the second slot, so this path only
				// returns via Show.
				GUISaveLoad.Me.Show(false, null, Show);
			}
		}

		public void OpenLoad()
		{
			Hide();
			if (GUISaveLoad.Me)
			{
				GUISaveLoad.Me.Show(true, CloseWindow, Show);
			}
		}

		public void OpenSettings()
		{
			Hide();
			GUIKitchen.Me.GUISettings.Show(Show);
		}

		public void ActionBackToMenu()
		{
			// Blocked stays true until the player answers: yes quits to the menu, no only
			// unblocks. The question text depends on GetCorrectBackToMenuQuestion.
			if (!GameSavedDuringThisSession)
			{
				Blocked = true;
				GUIKitchen.Me.defaultPopup.Show("", Localization.Get(GetCorrectBackToMenuQuestion()), Localization.Get("menu_yes"),
					Localization.Get("menu_no"),
					() => {
						BackToMenu();
						Blocked = false;
					},
					() => { Blocked = false; },
					true, true, true, true);
			}
			else
			{
				BackToMenu();
			}
		}
		public void ActionBackToGameModes()
		{
			// Same confirmation as ActionBackToMenu, but after the quit the game-modes screen
			// opens with CheckIfGameModeIsSelected(0).
			if (!GameSavedDuringThisSession)
			{
				Blocked = true;
				GUIKitchen.Me.defaultPopup.Show("", Localization.Get(GetCorrectBackToMenuQuestion()), Localization.Get("menu_yes"),
					Localization.Get("menu_no"),
					() => {
						Blocked = false;
						BackToMenu(() =>
						{
							GUIMenu.Me.OpenGameModes();
							GUIMenu.Me.GameModesUI.CheckIfGameModeIsSelected(0);
						});
					},
					() => { Blocked = false; },
					true, true, true, true);
			}
			else
			{
				BackToMenu(() =>
				{
					GUIMenu.Me.OpenGameModes();
					GUIMenu.Me.GameModesUI.CheckIfGameModeIsSelected(0);
				});
			}
		}

		public void ShowFoodNetworkTutorial()
		{
			CloseWindow();
			FoodNetworkUI.Me.ShowTutorial();
		}

		public void ShowBakingTutorialsWindow()
		{
			CloseWindow();
			// OpenWindow is passed as the callback, so the pause menu can reopen from the baking
			// tutorials window.
			Game.UIFacade.ShowBakingTutorialsWindow(OpenWindow);
		}
		
		public void ExitGame()
		{
			// Confirming calls Application.Quit directly; the saved-this-session check is not
			// applied here.
			GUIKitchen.Me.defaultPopup.Show("", Localization.Get("back_to_menu_sure"), Localization.Get("menu_yes"), Localization.Get("menu_no"), Application.Quit, () => { Blocked = false; }, true, true, true, true);
		}

		#endregion
		private string GetCorrectBackToMenuQuestion()
		{
			// GameState is tested as a flag set, so any state that contains Leaderboards gets the
			// leaderboard exit warning.
			return GameManager.Me.GameState.HasFlag(GameState.Leaderboards) ? "lb_exit_confirm" : "back_to_menu_sure"; 
		}
		private void OnApplicationQuit()
		{
			_isAppQuiting = true;
		}

		#region GameResultSavingHandling

		private void HandleSaveLoadManagerOnSaved()
		{
			GameSavedDuringThisSession = true;
		}
		#endregion
	}
}
