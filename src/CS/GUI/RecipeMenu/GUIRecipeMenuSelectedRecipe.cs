/*
 * Shows one selected dish row: its name key, icon and workload, a remove button and a
 * dish-of-the-day star. All rows share a static list so choosing a dish of the day clears the
 * stars on the others, and the choice is kept in the static DishesOfDayID. Removal goes through
 * the available-recipes panel when that panel holds a button for the recipe, otherwise straight
 * through the selected-recipes panel. Under joystick control the focused row shows remove and
 * dish-of-the-day hints.
 */
using System.Collections.Generic;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.RecipeMenu
{
	public class GUIRecipeMenuSelectedRecipe : MonoBehaviour, IRecipeMenuHintsHandler
	{
		[SerializeField]
		private AutoLocalizedTextMeshProUGUI dishName;
		[SerializeField]
		private TextMeshProUGUI dishWorkload;
		[SerializeField]
		private Image starFilling;
		[SerializeField]
		private Image dishIcon;
		[SerializeField]
		private Button starButton;

		[SerializeField]
		private GameObject star;

		[SerializeField] 
		private Button removeDishButton;

		[SerializeField]
		private Selectable navigationSelectable;
		
		/// <summary>
		/// Shared by every row: Awake adds each instance and OnDestroy removes it; SetDishOfTheDay
		/// walks it to clear the other stars.
		/// </summary>
		private static List<GUIRecipeMenuSelectedRecipe> recipesList;
		private static GUIRecipeMenuAvailableRecipes availableRecipes;

		private Selectable selectable;
		
		/// <summary>
		/// Static and shared across rows; -1 means no dish of the day is chosen.
		/// </summary>
		public static int DishesOfDayID = -1;

		public int RecipeID { get; private set; } = default;
		public bool IsActive => gameObject.activeSelf;

		public Selectable NavigationSelectable => navigationSelectable;

		private void Awake()
		{
			recipesList ??= new List<GUIRecipeMenuSelectedRecipe>();

			if (availableRecipes == null)
			{
				availableRecipes = FindObjectOfType<GUIRecipeMenuAvailableRecipes>();
			}

			if (selectable == null)
			{
				selectable = GetComponent<Selectable>();
			}

			recipesList.Add(this);

			starButton.onClick.RemoveAllListeners();
			starButton.onClick.AddListener(SetDishOfTheDay);

			removeDishButton.onClick.RemoveAllListeners();
			removeDishButton.onClick.AddListener(RemoveRecipe);

			Game.Input.OnControllerChanged -= OnControllerChanged;
			Game.Input.OnControllerChanged += OnControllerChanged;
		}

		private void OnControllerChanged(ControllerType controllerType)
		{
			// The row is only selectable under joystick control, so switching devices updates it
			// immediately.
			selectable.interactable = Game.Input.JoystickControl;
		}

		private void OnEnable()
		{
			star.SetActive(SkillSystem.GetPerk<ManagersTrust>().IsUnlock);
			selectable.interactable = Game.Input.JoystickControl;
		}

		public void RemoveRecipe()
		{
			bool recipeListContainsSelectedRecipe = false;
			// Scans every spawned button without stopping early; the flag only records whether any
			// match was found.
			foreach (var spawnedRecipe in availableRecipes.SpawnedRecipes)
			{
				if (spawnedRecipe.Recipe.ID == RecipeID)
				{
					recipeListContainsSelectedRecipe = true;
				}
			}

			if(recipeListContainsSelectedRecipe)
			{
				// When a spawned button exists the available panel performs the removal; otherwise
				// the recipe template goes straight to the selected-recipes panel.
				availableRecipes.RemoveRecipe(RecipeID);
			}
			else
			{
				GUIMenuSelection.Me.GUIRecipeMenuCreationView.SelectedRecipesPanel.
					RemoveRecipeFromList(LanleTix.TemporalSingleton<RecipesManager>.Me.GetRecipeTemplate(RecipeID));
			}
		}

		private void OnDestroy()
		{
			recipesList?.Remove(this);
			starButton.onClick.RemoveListener(SetDishOfTheDay);
			Game.Input.OnControllerChanged -= OnControllerChanged;
		}

		public void Set(int recipeID, float workload)
		{
			RecipeID = recipeID;
			// Stores the key built from the ID, for example recipe 12 gives "recipe_12", rather
			// than a finished name.
			dishName.text = "recipe_" + recipeID;
			dishIcon.sprite = LanleTix.TemporalSingleton<RecipesManager>.Me.GetRecipeTemplate(recipeID).image;
			dishWorkload.text = workload.ToString();
		}

		private void SetDishOfTheDay()
		{			
			Color alpha = new Color(1, 1, 1, 0);

			// Other rows' stars are cleared to transparent white first, so at most one star is
			// filled.
			foreach (GUIRecipeMenuSelectedRecipe recipeMenuSelectedRecipe in recipesList)
			{
				if (recipeMenuSelectedRecipe != this)
				{
					recipeMenuSelectedRecipe.starFilling.color = alpha;
				}
			}

			// Toggle: a filled star empties and resets DishesOfDayID if it pointed here; an empty
			// star fills and takes the ID. Example: star on A, press on B gives A cleared, B
			// filled, ID = B; pressing B again gives -1.
			if (starFilling.color == Color.white)
			{
				if(DishesOfDayID == RecipeID)
				{
					DishesOfDayID = -1;
				}
				starFilling.color = alpha;
			}
			else
			{
				DishesOfDayID = RecipeID;
				starFilling.color = Color.white;
			}
		}


		public void ShowHints(GUIInputTutorial customPrefab, GameObject customParent)
		{
			if (Game.Input.JoystickControl)
			{
				// A non-interactable remove button, as set during the tutorial, hides all of this
				// row's hints.
				if (!removeDishButton.interactable)
				{
					return;
				}
				if (!Game.Input.RecipeMenuEnableSort.GetButton(true, "ui_customMenu_hint_RecipeMenuEnableSort", //buttons show only when holding sort button
					customPrefab, customParent))
				{
					if (Game.Input.RecipeSelected.GetButtonDown(true, "ui_customMenu_hint_remove", customPrefab, customParent))
					{
						// Removal also needs the view's Add All button to be enabled.
						if (GUIMenuSelection.Me.GUIRecipeMenuCreationView.CanModifySelectedList)
						{
							RemoveRecipe();
						}
					}
					
					if (SkillSystem.TryGetPerk<ManagersTrust>(out ManagersTrust perk))
					{
						if (perk.IsUnlock)
						{
							// The label shows off when this row is already the dish of the day and
							// on otherwise; the press toggles through SetDishOfTheDay.
							string setDishOfTheDayText = RecipeID == DishesOfDayID ? "ui_customMenu_hint_toggleDishOfTheDay_off" : "ui_customMenu_hint_toggleDishOfTheDay_on";
							if (Game.Input.SelectDishOfTheDay.GetButtonDown(true, setDishOfTheDayText, customPrefab, customParent))
							{
								SetDishOfTheDay();
							}
						}
					}
				}
			}
		}

		public void SetRemoveDishButtonInteractability(bool desiredValue)
		{
			removeDishButton.interactable = desiredValue;
		}

		public void OnBecameFocused()
		{
			LanleTix.TemporalSingleton<GUIRecipeMenuHintsController>.Me.OnFocused(this);
		}
		
		public void OnBecameUnfocused()
		{
			LanleTix.TemporalSingleton<GUIRecipeMenuHintsController>.Me.OnUnfocused(this);
		}
	}
}
