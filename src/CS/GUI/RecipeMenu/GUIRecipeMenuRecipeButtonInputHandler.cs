/*
 * Gives one available-recipe button its input hints and key handling. Pointer enter and exit, or
 * calls to OnBecameFocused and OnBecameUnfocused, register the button with the hints controller,
 * which then calls ShowHints every frame. Keyboard offers version swap and details; gamepad offers
 * add/remove, buy, upgrade, swap and details.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CS.GUI.RecipeMenu
{
	public class GUIRecipeMenuRecipeButtonInputHandler :  MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IRecipeMenuHintsHandler
	{
		[SerializeField]
		private RecipeMenuSelectionButton recipeMenuSelectionButton;
		[SerializeField]
		private Button addToMenuButton;

		private GUIRecipeMenuAvailableRecipes guiRecipeMenuAvailableRecipes;

		public void OnPointerEnter(PointerEventData eventData)
		{
			OnBecameFocused();
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			OnBecameUnfocused();
		}

		private void OnEnable()
		{
			// Looked up again on every enable; ShowRecipeDetails hides this panel's parent.
			guiRecipeMenuAvailableRecipes = FindObjectOfType<GUIRecipeMenuAvailableRecipes>();
		}

		private void OnDisable()
		{
			// Unregisters on disable so the hints controller does not keep drawing hints for a
			// hidden button.
			OnBecameUnfocused();
		}

		public void OnBecameFocused()
		{
			LanleTix.TemporalSingleton<GUIRecipeMenuHintsController>.Me.OnFocused(this);
			
			if (Game.Input.JoystickControl)
			{
				// Under joystick control no real pointer event occurs, so a pointer enter with
				// null event data is forwarded to give the selection button its hover state.
				recipeMenuSelectionButton.OnPointerEnter(null);
			}
		}

		public void OnBecameUnfocused()
		{
			LanleTix.TemporalSingleton<GUIRecipeMenuHintsController>.Me.OnUnfocused(this);
			
			if (Game.Input.JoystickControl)
			{
				recipeMenuSelectionButton.OnPointerExit(null);
			}
		}


		public void ShowHints(GUIInputTutorial customPrefab, GameObject customParent)
		{
			if (Game.Input.KeyboardControl)
			{
				HandleKeyboardInput(customPrefab, customParent);
			}
			else
			{
				HandleGamepadInput(customPrefab, customParent);
			}
		}
		
		private void HandleKeyboardInput(GUIInputTutorial customPrefab, GameObject customParent)
		{
			// Limited interaction shows no keyboard hints at all.
			if (recipeMenuSelectionButton.isInteractionLimited)
			{
				return;
			}

			var menuItemsManager = Game.Services.GetService<ClassicGameService>().MenuService.MenuItemsManager;
			// The swap hint appears only when there is another version to switch to: either an
			// owned upgrade or a lower version below this one.
			if (recipeMenuSelectionButton.Recipe.UpgradeID != -1 && menuItemsManager.AvailableRecipes.Contains(recipeMenuSelectionButton.Recipe.UpgradeID) ||
				recipeMenuSelectionButton.Recipe != recipeMenuSelectionButton.GetMostDowngradedRecipeVersion(recipeMenuSelectionButton.Recipe))
			{
				if (Game.Input.RecipeLevelChanged.GetButtonDown(true, "ui_customMenu_hint_swap", customPrefab, customParent))
				{
					recipeMenuSelectionButton.ChangeRecipeVersion();
				}
			}

			if (Game.Input.RecipeMoreDetails.GetButtonDown(true, "ui_customMenu_hint_see", customPrefab, customParent))
			{
				ShowRecipeDetails();
			}
		}

		private void ShowRecipeDetails()
		{
			// Clicks the selection button, then hides the available-recipes panel's parent object.
			recipeMenuSelectionButton.Click();
			guiRecipeMenuAvailableRecipes.transform.parent.gameObject.SetActive(false);
		}

		private void HandleGamepadInput(GUIInputTutorial customPrefab, GameObject customParent)
		{
			// While the sort modifier is held, all of this button's actions are hidden, leaving
			// the face buttons to the sort hints.
			if (!Game.Input.RecipeMenuEnableSort.GetButton(true, "ui_customMenu_hint_RecipeMenuEnableSort", //buttons show only when holding sort button
				    customPrefab, customParent))
			{
				if(recipeMenuSelectionButton.isInteractable)
				{
					if (recipeMenuSelectionButton.IsAvailableForMenu)
					{
						// The hint label follows the current state, but the same press calls
						// SelectedRecipeForMenu in both cases, and only while the add button
						// component is enabled.
						string addOrRemoveRecipeText = !recipeMenuSelectionButton.IsSelectedForMenu ? "ui_customMenu_hint_add" : "ui_customMenu_hint_remove";
						if (Game.Input.RecipeSelected.GetButtonDown(true, addOrRemoveRecipeText, customPrefab, customParent))
						{
							if (addToMenuButton.enabled)
							{
								recipeMenuSelectionButton.SelectedRecipeForMenu();
							}
						}
					}

					if (!recipeMenuSelectionButton.isInteractionLimited)
					{
						// A recipe not yet available for the menu offers buy; an available,
						// upgradable one offers upgrade on the same key instead.
						if (!recipeMenuSelectionButton.IsAvailableForMenu)
						{
							if (Game.Input.RecipeBuy.GetButtonDown(true, "ui_customMenu_hint_buy", customPrefab, customParent))
							{
								recipeMenuSelectionButton.BuyRecipeButton.Buy();
							}
						}
						else if (recipeMenuSelectionButton.Recipe.IsUpgradable() && Game.Input.RecipeBuy.GetButtonDown(true, "ui_customMenu_hint_upgradeDish", customPrefab, customParent))
						{
							// Looks up the upgrade's template among recipes of the current content
							// IDs and upgrades only when that template reports it can be unlocked.
							bool newUpgradeAvailable = Game.Configurations.Common.Recipes
								.GetRecipesByContentID(LanleTix.Singleton<GameManager>.Me.CurrentContentIDs)
								.FirstOrDefault(x => x.ID == recipeMenuSelectionButton.Recipe.UpgradeID)
								.CanBeUnlocked();

							if (newUpgradeAvailable)
							{
								recipeMenuSelectionButton.BuyRecipeButton.Upgrade();
							}
						}

						if (Game.Input.RecipeLevelChanged.GetButtonDown(true, "ui_customMenu_hint_swap", customPrefab, customParent))
						{
							recipeMenuSelectionButton.ChangeRecipeVersion();
						}

						if (Game.Input.RecipeMoreDetails.GetButtonDown(true, "ui_customMenu_hint_see", customPrefab, customParent))
						{
							ShowRecipeDetails();
						}
					}
				}
			}
		}
	}
}
