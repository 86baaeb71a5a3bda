/*
 * Shows one recipe's details: needed ingredients, name, icon, radiation, source faction, component
 * description rows, and pin or unpin buttons tied to the handbook's single pinned recipe.
 * SetupForRecipe does all of the filling and can be called again for the same recipe; the
 * language-change handler does this to redraw everything. Button and pin listeners are added in
 * Start and removed in OnDestroy. While the view is marked active under joystick control, the pin
 * input toggles the pin. The description area scrolls through the fake canvas pointer every frame.
 */
using System.Collections.Generic;
using Recipes;
using shelterV3UI;
using UnityEngine;
using UnityEngine.UI;
using LanleTix;
using Utils = BrabeFen.Utils;

namespace Shelter.GUI.Handbook
{
	public class GUIHandbookRecipeDetailsView : MonoBehaviour
	{
		public event System.Action				BackClicked;

		[SerializeField]
		private Button							backButton;

		[SerializeField]
		private Button							pinButton;

		[SerializeField]
		private Button							unpinButton;


		[SerializeField]
		private AutoLocalizedTextMeshProUGUI	recipeNameLabel, recipeFactionNameLabel;

		[SerializeField]
		private TMPro.TextMeshProUGUI			recipeRadiationLabel;

		[SerializeField]
		private Image							recipeIconImage;

		[SerializeField]
		private ScrollRect						descriptionScrollRect;

		[SerializeField]
		private float							scrollSpeed = 10f;


		[SerializeField]
		private GUIShelterHandbookRecipeIngredientsGrid	recipeIngredientsGrid;

		[SerializeField]
		private GUIShelterHandbookRecipeComponentInfo	recipeComponentPrefab;

		[SerializeField]
		private Transform						recipeComponentsParent;


		List<GUIShelterHandbookRecipeComponentInfo> spawnedComponentsInfo = new List<GUIShelterHandbookRecipeComponentInfo>();


		public Recipe		CurrentRecipe
		{
			get;
			private set;
		}

		public bool			IsActive
		{
			get;
			private set;
		}


		#region Unity event functions

		private void	Awake()
		{
			Localization.OnLanguageChange += OnLanguageChange;
		}


		protected virtual void	OnDestroy()
		{
			backButton.onClick.RemoveListener(BackButtonOnClick);
			pinButton.onClick.RemoveListener(PinButtonOnClick);
			unpinButton.onClick.RemoveListener(UnpinButtonOnClick);
			GUIHandbook.Me.RecipePinned -= HandleOnRecipePinned;
			GUIHandbook.Me.RecipeUnpinned -= RecipeUnpinned;
			Localization.OnLanguageChange -= OnLanguageChange;
		}


		protected virtual void	Update()
		{
			if (IsActive && Game.Input.JoystickControl && Game.Input.ShelterHandbookPinRecipe.GetButtonDown())
			{
				// If the current recipe is already pinned, the input unpins it, so the single
				// input works as a toggle.
				if (GUIHandbook.Me.PinnedRecipe == CurrentRecipe)
				{
					UnpinButtonOnClick();
				}
				else
				{
					PinButtonOnClick();
				}
			}

			FakeCanvasPointer.ControlVerticalScroll(descriptionScrollRect.verticalScrollbar, scrollSpeed, false, true);
		}


		protected virtual void	Start()
		{
			backButton.onClick.AddListener(BackButtonOnClick);
			pinButton.onClick.AddListener(PinButtonOnClick);
			unpinButton.onClick.AddListener(UnpinButtonOnClick);
			GUIHandbook.Me.RecipePinned += HandleOnRecipePinned;
			GUIHandbook.Me.RecipeUnpinned += RecipeUnpinned;
			
		}

		#endregion


		public void	SetupForRecipe(Recipe recipe)
		{
			CurrentRecipe = recipe;
			recipeIngredientsGrid.SetData(GetRecipeProducts(recipe));

			// The name label gets a key built from the recipe ID, so ID 12 gives "recipe_12".
			recipeNameLabel.text = "recipe_"+recipe.ID;
			recipeIconImage.sprite = recipe.image;
			recipeRadiationLabel.text = RadiationCalculator.Calculate(recipe).ToString();
			var factionSourceId = Game.CurrentShelterGameService.FactionsService.GetRecipeFactionSourceId(recipe);
			var faction = Game.CurrentShelterGameService.FactionsService.GetFaction(factionSourceId);
			// When no faction is found for the recipe, the faction label is left empty.
			recipeFactionNameLabel.text = faction?.GetNameLocalizationdId() ?? string.Empty;

			SpawnRecipeComponents(recipe);

			// Reuses the pin handler with the currently pinned recipe to choose which of the two
			// buttons is visible.
			HandleOnRecipePinned(GUIHandbook.Me.PinnedRecipe);

			var layoutGroups = descriptionScrollRect.transform.GetComponentsInChildren<LayoutGroup>();
			// GetComponentsInChildren lists parents before their children, so walking the array
			// backwards rebuilds inner layouts first, and outer layouts then measure the updated
			// sizes.
			for (int i = layoutGroups.Length - 1; i >= 0; i--)
			{
				LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)layoutGroups[i].transform);
			}
		}


		List<ProductGroup> GetRecipeProducts(Recipe recipe)
		{
			var result = new List<ProductGroup>();
			foreach (var p in recipe.GetRecipeNeededProducts(true))
			{
				// Skips the mixture product and any product that is a melted version of another,
				// so only the remaining needed products reach the ingredients grid.
				if(p == Constants.Me?.fluidInfos?.MixtureID) continue;
				if(LanleTix.TemporalSingleton<ProductsManager>.Me.IsProductMeltedVersionOfAnotherProduct(p)) continue;
				
				result.Add(LanleTix.TemporalSingleton<ProductsManager>.Me.GetProductGroup(p));
			}

			return result;
		}


		public void	SetActive(bool isActive)
		{
			IsActive = isActive;
		}


		private void	BackButtonOnClick()
		{
			BackClicked?.Invoke();
		}

		private void	SpawnRecipeComponents(Recipe recipe)
		{
			// Every existing row is destroyed before the rebuild, so the count check below adds a
			// new row for each description.
			spawnedComponentsInfo.ForEach(x => Destroy(x.gameObject));
			spawnedComponentsInfo.Clear();

			int totalSpawnedAmount = 0;
			
			foreach (Recipes.DishComponentData data in recipe.components)
			{
				var descriptionsList = data.data.GetDescription();

				for (var i = 0; i < descriptionsList.Count; i++)
				{
					totalSpawnedAmount++;
					
					if (spawnedComponentsInfo.Count < totalSpawnedAmount)
					{
						SpawnTemplateElement();
					}
					
					int listInd = totalSpawnedAmount - 1;

					spawnedComponentsInfo[listInd].gameObject.SetActive(true);
					// Only the first description row of each component carries its name; a
					// component with two descriptions followed by one with a single description
					// gives rows named A, blank, B.
					spawnedComponentsInfo[listInd].SetData(descriptionsList[i], i == 0 ? data.ComponentName : "");
				}
			}

			for (int i = totalSpawnedAmount; i < spawnedComponentsInfo.Count; i++)
			{
				spawnedComponentsInfo[i].gameObject.SetActive(false);
			}

			LayoutRebuilder.ForceRebuildLayoutImmediate(recipeComponentsParent as RectTransform);
		}


		private void	SpawnTemplateElement()
		{
			spawnedComponentsInfo.Add(Instantiate(recipeComponentPrefab, recipeComponentsParent));
		}
		
		private void	PinButtonOnClick()
		{
			GUIHandbook.Me.PinRecipe(CurrentRecipe);
		}


		private void	UnpinButtonOnClick()
		{
			GUIHandbook.Me.UnpinRecipe();
		}


		void	HandleOnRecipePinned(Recipe pinnedRecipe)
		{
			pinButton.gameObject.SetActive(pinnedRecipe != CurrentRecipe);
			unpinButton.gameObject.SetActive(pinnedRecipe == CurrentRecipe);
		}


		/// <summary>
		/// After an unpin no recipe is pinned, so the pin button is shown whatever recipe is
		/// displayed.
		/// </summary>
		private void	RecipeUnpinned()
		{
			pinButton.gameObject.SetActive(true);
			unpinButton.gameObject.SetActive(false);
		}


		private void	OnLanguageChange(string language)
		{
			if (CurrentRecipe != null)
			{
				SetupForRecipe(CurrentRecipe);
			}
		}
	}
}
