/*
 * Builds the recipe menu screen where the player assembles the day's dishes from an
 * available-recipes panel into a selected-recipes panel. OpenWindow fills both panels from the
 * game's menu service, draws the promoted products and shows points and fame. Changes in either
 * panel call back here to refresh the add/remove-all button, the promoted-product bonuses and the
 * start-day button. ShowGenericJoystickHints is called each frame from outside to handle sort,
 * start-day and add-all input. While the tutorial runs, the start-day button stays locked until
 * the tutorial reaches a step with no follow-up and the menu meets all requirements.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI.RecipeMenu;
using CS.GUI.ScreenUI;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace CS.GUI.RecipeMenu
{
	public class GUIRecipeMenuCreationView : GUIGenericWindow
	{
		[Space(15f)]
		[SerializeField]
		private GUIRecipeMenuSelectedRecipes selectedRecipesPanel;
		[SerializeField]
		private GUIJoystickScrollViewUpdater selectedRecipesScrollUpdater;
		 
		[SerializeField]
		private GUIRecipeMenuAvailableRecipes availableRecipesPanel;
		[SerializeField]
		private GUIJoystickScrollViewUpdater availableRecipesScrollUpdater;

		[Space(15f)]
		[SerializeField]
		private Button addAllButton;
		[SerializeField]
		private GameObject arrow;
		[SerializeField]
		private AutoLocalizedTextMeshProUGUI addAllButtonText;

		[Space(15f)]
		[SerializeField]
		private GameObject dishOfTheDayInfo;

		[Space(15f)]
		[SerializeField]
		private RecipeMenuPromotedProduct[] promotedProductInfoGroups;

		[Space(15f)]
		[SerializeField]
		private TextMeshProUGUI pointsText;
		[SerializeField]
		private Image fameStarsMask;
		
		[Space(15f)]
		[SerializeField]
		private RecipeMenuRecipeDetailsControllerInputHandler recipeDetailsHintsController;

		//tutorial stuff
		[Space(15f)] 
		[SerializeField] 
		private Button endButton;
			
		/// <summary>
		/// IDs drawn by HandlePromotedProducts; the product at index i is shown on promoted-product
		/// panel i.
		/// </summary>
		private List<int> promotedProducts = new List<int>();

		/// <summary>
		/// Starting at -1 makes the first HandleFameAndCookingPointsDisplay call write the display
		/// unless the stat itself is -1.
		/// </summary>
		private int currentPoints = -1;
		private int currentFame = -1;
		 
		public GUIRecipeMenuSelectedRecipes SelectedRecipesPanel => selectedRecipesPanel;

		/// <summary>
		/// Reads the Add All button's enabled flag; SetInteractabilityOfAddingToMenuButtons changes
		/// only its interactable flag.
		/// </summary>
		public bool CanModifySelectedList => addAllButton.enabled;

		/// <summary>
		/// Copies the serialized array into a new list on every read; callers index it as panels 0,
		/// 1, 2 in inspector order.
		/// </summary>
		public IReadOnlyList<RecipeMenuPromotedProduct> PromotedProductsInfoGroups => promotedProductInfoGroups.ToList();

		public GUIRecipeMenuAvailableRecipes AvailableRecipesPanel => availableRecipesPanel;

		public override bool ShouldHideCursorForJoystick => true;


		private void Awake()
		{
			// Removing before adding keeps a single subscription if Awake's handlers are wired
			// again, and the immediate call sets the end button from the panel's current state.
			selectedRecipesPanel.MenuWorkloadChanged -= PerformEndButtonStateCheck;
			selectedRecipesPanel.MenuWorkloadChanged += PerformEndButtonStateCheck;
			PerformEndButtonStateCheck(selectedRecipesPanel.SelectedMenuMeetsAllRequirements);

			addAllButton.onClick.RemoveAllListeners();
			addAllButton.onClick.AddListener(OnAddAllButtonClicked);

			availableRecipesPanel.SelectedRecipesChanged -= OnSelectableRecipesChanged;
			availableRecipesPanel.SelectedRecipesChanged += OnSelectableRecipesChanged;
		}

		private void Update()
		{
			// Runs every frame so joystick focus is restored to the default element whenever the
			// helper finds a reason to.
			GUISelectionUtils.TrySelectDefaultElementForJoystick(selectOnOpen.gameObject);

			// The scroll updaters get the live rows each frame, so rows added or removed since the
			// last frame are already included.
			selectedRecipesScrollUpdater.Update(selectedRecipesPanel.CurrentlySelectedRecipes.Select(x => x.gameObject));
			availableRecipesScrollUpdater.Update(availableRecipesPanel.SpawnedRecipes.Select(x => x.gameObject));
		}

		private void SelectDefaultElement()
		{
			EventSystem.current.SetSelectedGameObject(selectOnOpen.gameObject);
		}

		public void ShowGenericJoystickHints(GUIInputTutorial customPrefab, GameObject customParent)
		{
			// Sort keys 1 to 3 only act while the sort modifier is held, each filtering the
			// available list by the promoted product on panels 0, 1 and 2.
			if (Game.Input.RecipeMenuEnableSort.GetButton(true, "ui_customMenu_hint_RecipeMenuEnableSort", //buttons show only when holding sort button
				customPrefab, customParent))
			{
				if (Game.Input.RecipeMenuSort1.GetButtonDown(true, "RecipeMenuSort1", //buttons show only when holding sort button
					customPrefab,  customParent))
				{
					availableRecipesPanel.ApplyNewFilter(PromotedProductsInfoGroups[0]);
				}

				if (Game.Input.RecipeMenuSort2.GetButtonDown(true, "RecipeMenuSort2", //buttons show only when holding sort button
					customPrefab,  customParent))
				{
					availableRecipesPanel.ApplyNewFilter(PromotedProductsInfoGroups[1]);
				}

				if (Game.Input.RecipeMenuSort3.GetButtonDown(true, "RecipeMenuSort3", //buttons show only when holding sort button
					customPrefab,  customParent))
				{
					availableRecipesPanel.ApplyNewFilter(PromotedProductsInfoGroups[2]);
				}
			}
			
			if (recipeDetailsHintsController.isActiveAndEnabled)
			{
				recipeDetailsHintsController.ShowHintsForJoystick(customPrefab, customParent);
			}

			// True when no tutorial controller exists, when it is inactive, or when the current
			// step has no next step; only then may the start-day key press the end button.
			if (LanleTix.TemporalSingleton<PizzaTutorialController>.Me?.Active == false || LanleTix.TemporalSingleton<PizzaTutorialController>.Me?.CurrentPhase?.CurrentSteps?[0].NextSteps?[0] == null)
			{
				if (Game.Input.RecipeMenuStartDay.GetButtonDown())
				{
					if (selectedRecipesPanel.SelectedMenuMeetsAllRequirements)
					{
						endButton.onClick?.Invoke(); //starting day
					}
				}
			}
			
			if (Game.Input.RecipeMenuAddAllRecipes.GetButtonDown())
			{
				if (addAllButton.interactable)
				{
					OnAddAllButtonClicked();
				}
			}
		}

		private void OnAddAllButtonClicked()
		{
			// Both lookups see only active child objects; the button toggles between selecting
			// every available, unselected recipe and removing every selected one.
			RecipeMenuSelectionButton[] availableRecipesList = GetComponentsInChildren<RecipeMenuSelectionButton>();
			GUIRecipeMenuSelectedRecipe[] selectedRecipeList = GetComponentsInChildren<GUIRecipeMenuSelectedRecipe>();

			if (availableRecipesList.Any(x => x.IsAvailableForMenu && !x.IsSelectedForMenu))
			{
				foreach (RecipeMenuSelectionButton menuSelectionButton in availableRecipesList)
				{
					if (menuSelectionButton.IsAvailableForMenu && !menuSelectionButton.IsSelectedForMenu)
					{
						menuSelectionButton.SelectedRecipeForMenu();
					}
				}
			}
			else
			{
				foreach (GUIRecipeMenuSelectedRecipe selectedRecipe in selectedRecipeList)
				{
					selectedRecipe.RemoveRecipe();
				}
			}
		}

		public void OnSelectableRecipesChanged()
		{
			HandleAddRemoveAllButton();
			HandlePromotedProductsStatus();
		}

		private void HandleAddRemoveAllButton()
		{
			RecipeMenuSelectionButton[] availableRecipesList = GetComponentsInChildren<RecipeMenuSelectionButton>();

			// When nothing is left to add (each recipe is unavailable or already selected) the
			// arrow turns 180 degrees and the label switches to remove-all, matching what
			// OnAddAllButtonClicked will do.
			if (availableRecipesList.All(x => !x.IsAvailableForMenu || x.IsSelectedForMenu))
			{
				arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
				addAllButtonText.text = Localization.Get("ui_customMenu_hint_removeAll");
			}
			else
			{
				arrow.transform.localRotation = Quaternion.Euler(Vector3.zero);
				addAllButtonText.text = Localization.Get("ui_customMenu_hint_addAll");
			}
		}

		private void HandlePromotedProductsStatus()
		{
			// Every bonus is cleared first and then set again from the current selection, so a
			// removed recipe drops its bonus.
			foreach (RecipeMenuPromotedProduct promotedProduct in this.PromotedProductsInfoGroups)
			{
				promotedProduct.SetPromotedProductBonus(false);
			}

			foreach (GUIRecipeMenuSelectedRecipe selectedRecipe in selectedRecipesPanel.CurrentlySelectedRecipes)
			{
				// Hidden rows are skipped. Example: an active selected recipe that needs product 7
				// lights the panel whose ProductID is 7; several recipes sharing it set the same
				// flag again.
				if (selectedRecipe.gameObject.activeInHierarchy)
				{
					var recipeNeededProducts = LanleTix.TemporalSingleton<RecipesManager>.Me.GetRecipeTemplate(selectedRecipe.RecipeID).GetRecipeNeededProducts();
					foreach (int neededProductId in recipeNeededProducts)
					{
						for (int promotedProductPanelIndex = 0; promotedProductPanelIndex < PromotedProductsInfoGroups.Count; promotedProductPanelIndex++)
						{
							if (PromotedProductsInfoGroups[promotedProductPanelIndex].ProductID == neededProductId)
							{
								PromotedProductsInfoGroups[promotedProductPanelIndex].SetPromotedProductBonus(true);
							}
						}
					}
				}
			}
		}

		public override void OpenWindow()
		{
			// Without the ClassicGameService the window closes again instead of opening empty.
			if (Game.Services.TryGetService(out ClassicGameService classicGameService))
			{
				// The available panel is initialized before the base window opens, and the
				// selected panel is prepared before promoted products are drawn, because the bonus
				// pass reads the selected rows.
				availableRecipesPanel.Init();
				base.OpenWindow();

				selectedRecipesPanel.PrepareWindow(classicGameService.MenuService);
				// The selected panel's HandleRecipeChange is handed to the available panel, so
				// picks made there reach the selected list.
				availableRecipesPanel.FillData(classicGameService.MenuService, selectedRecipesPanel.HandleRecipeChange);
				HandlePromotedProducts();
				HandleFameAndCookingPointsDisplay();

				dishOfTheDayInfo.SetActive(SkillSystem.GetPerk<ManagersTrust>().IsUnlock);

				if (LanleTix.TemporalSingleton<PizzaTutorialController>.Me?.Active ?? false)
				{
					SetupTutorial();
				}

				if (Game.Input.JoystickControl)
				{
					SelectDefaultElement();
				}
				// Runs last so the add/remove-all label and bonuses reflect both filled panels.
				OnSelectableRecipesChanged();
			}
			else
			{
				CloseWindow();
			}
		}

		 
		private void SetupTutorial()
		{
			// Waits until the tutorial has no follow-up step and the menu meets all requirements,
			// then unlocks the end button that PerformEndButtonStateCheck kept locked meanwhile.
			Game.Coroutines.StartWaitForPredicate
			(
				() => LanleTix.TemporalSingleton<PizzaTutorialController>.Me?.CurrentPhase?.CurrentSteps?[0].NextSteps?[0] == null && selectedRecipesPanel.SelectedMenuMeetsAllRequirements,
				() =>
				{
					PerformEndButtonStateCheck(true);
					return;
				}, 0.1f
			);
		}
		 

		public void SetInteractabilityOfAddingToMenuButtons(bool desiredValue, bool excludeFirstActive = false)
		{
			// The true argument includes inactive children, so hidden recipe buttons also get the
			// tutorial state.
			foreach (RecipeMenuTutorialButtonInteractabilityHandler recipeMenuTutorialButtonInteractabilityHandler in availableRecipesPanel.GetComponentsInChildren<RecipeMenuTutorialButtonInteractabilityHandler>(true))
			{
				recipeMenuTutorialButtonInteractabilityHandler.SetButtonInteractability(desiredValue, excludeFirstActive);
			}
			
			foreach (BuyRecipeButton buyRecipeButton in availableRecipesPanel.GetComponentsInChildren<BuyRecipeButton>(true))
			{
				buyRecipeButton.HandleInteractabilityDuringTutorial(desiredValue);
			}

			foreach (GUIRecipeMenuSelectedRecipe selectedRecipe in selectedRecipesPanel.CurrentlySelectedRecipes)
			{
				selectedRecipe.SetRemoveDishButtonInteractability(desiredValue);
			}
			
			addAllButton.interactable = desiredValue;
		}

		public void HandleFameAndCookingPointsDisplay()
		{
			// Each display is rewritten only when its stat changed since the last call.
			if (PlayerStats.Me.cookingPoints != currentPoints)
			{
				currentPoints = PlayerStats.Me.cookingPoints;
				pointsText.text = currentPoints.ToString();
			}

			if (PlayerStats.Me.fame != currentFame)
			{
				currentFame = PlayerStats.Me.fame;
				// The fill follows the fame level in steps of 0.2: level 3 gives 0.6, level 5 a
				// full mask. It is redrawn only when the fame value changes.
				fameStarsMask.fillAmount = PlayerStats.Me.fameLevel * 0.2f;
			}
		}

		public override void CloseWindow()
		{
			availableRecipesPanel.Hide();
			base.CloseWindow();
		}

		private void HandlePromotedProducts()
		{
			if (Game.Services.TryGetService<ClassicGameService>(out var classicGameService))
			{
				if (LanleTix.TemporalSingleton<PizzaTutorialController>.Me?.Active ?? false)
				{
					// The tutorial always draws three products; otherwise the count comes from the
					// menu selection settings.
					promotedProducts = classicGameService.MenuService.MenuItemsManager.DrawRandomPromotedProducts(3);
				}
				else
				{
					int promotedProductsCount = Game.Configurations.MenuSelectionSettings.MinAvailablePromotedProducts;
					promotedProducts = classicGameService.MenuService.MenuItemsManager.DrawRandomPromotedProducts(promotedProductsCount);
				}
			}
			else
			{
				Debug.LogError("Failed to randomize products! Early return");
				return;
			}

			SetProductsInfo();
			HandlePromotedProductsStatus();
		}

		private void SetProductsInfo()
		{
			// Each drawn product needs a panel at the same index, so the draw count must not
			// exceed the number of panels.
			for (int productIndex = 0; productIndex < promotedProducts.Count; productIndex++)
			{
				PromotedProductsInfoGroups[productIndex].SetPromotedProduct(promotedProducts[productIndex]);
			}
		}

		public List<int> GetSelectedMenu()
		{
			return selectedRecipesPanel.GetMenu();
		}
		
		private void PerformEndButtonStateCheck(bool properMenu)
		{
			// While the tutorial still has a next step queued, the button keeps whatever state it
			// had.
			if (LanleTix.TemporalSingleton<PizzaTutorialController>.Me?.Active ?? false)
			{
				if (LanleTix.TemporalSingleton<PizzaTutorialController>.Me?.CurrentPhase?.CurrentSteps?[0].NextSteps?[0] != null)
				{
					return;
				}
			}
			
			endButton.interactable = properMenu;
		}
	}
}
