/*
 * Builds the menu builder's recipe grid once from known, locked and upgraded base-tier recipes.
 * FillData then marks which recipes are on the menu and sorts the list. ApplyNewFilter shows only
 * the recipes that need every promoted product chosen as a filter. The list of currently visible
 * buttons (activeRecipes) drives gamepad navigation across a three-column grid. Each button's up,
 * down, left and right targets are set a short delay after it is selected and cleared when it is
 * deselected. The navigation helper sends focus back into the grid or to the details view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CS.GUI.ScreenUI;
using DG.Tweening;
using static Game;
using RecipeMenu;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CS.GUI.RecipeMenu
{
  public class GUIRecipeMenuAvailableRecipes : MonoBehaviour
  {
    /// <summary>
    /// Raised through each button's callback set in FillData.
    /// </summary>
    public System.Action SelectedRecipesChanged;
    [SerializeField] private float navigationDelay = 0.25f;
    /// <summary>
    /// Static and reassigned on every Init, FillData and filter change, pointing at the tutorial
    /// handler of the first visible button.
    /// </summary>
    public static RecipeMenuTutorialButtonInteractabilityHandler ButtonInteractabilityHandler;

    [SerializeField] private GameObject recipeDataTemplate;
    [SerializeField] private Transform contentParent;
    [SerializeField] private GameObject recipeListParent;
    [SerializeField] private ScreenGUIRecipeInfoWrapper recipeDetailsWrapper;
    [SerializeField] private GameObject filteringInfo;

    private List<RecipeMenuSelectionButton> spawnedRecipes = new List<RecipeMenuSelectionButton>();
    /// <summary>
    /// Buttons currently shown, in grid order. When no filter is active this is the same list
    /// object as spawnedRecipes.
    /// </summary>
    private List<RecipeMenuSelectionButton> activeRecipes = new List<RecipeMenuSelectionButton>();

    [Header("Navigation")]
    [SerializeField] private Selectable selectOnLeft;
    [SerializeField] private Selectable selectOnRight;
    [SerializeField] private Selectable selectOnUp;
    [SerializeField] private Selectable selectOnDown;

    /// <summary>
    /// IDs of the promoted products currently used as filters, combined with AND.
    /// </summary>
    private List<int> CurrentFilters = new List<int>();

    private RecipeMenuSelectionButton lastSelected;

    public IReadOnlyList<RecipeMenuSelectionButton> SpawnedRecipes => spawnedRecipes;

    /// <summary>
    /// Runs only once; later calls return early because buttons already exist.
    /// </summary>
    public void Init()
    {
      if (spawnedRecipes.Count > 0)
        return;
      // Union drops duplicates across the three sets. Only base-tier recipes are kept, ordered by
      // ascending workload.
      var allRecipes = WIUtils.TemporalSingleton<RecipesManager>.Me.knownRecipes
          .Union(WIUtils.TemporalSingleton<RecipesManager>.Me.lockedRecipes)
          .Union(WIUtils.TemporalSingleton<RecipesManager>.Me.upgradedRecipes).ToList()
          .Where(recipe => recipe.IsBaseTier).ToList()
          .OrderBy(recipe => recipe.WorkloadIntensity).ToList();
      int recipesCount = allRecipes.Count();

      for (int i = 0; i < recipesCount; i++)
      {
        var spawnedRecipe = Instantiate(recipeDataTemplate, contentParent).GetComponent<RecipeMenuSelectionButton>();
        spawnedRecipe.SetData(allRecipes[i], ShowRecipeDetails, spawnedRecipe.BasicBuyAction,
            spawnedRecipe.BasicUpgradeAction);

        spawnedRecipes.Add(spawnedRecipe);

        spawnedRecipe.ButtonSelected += RecipeMenuSelectionButton_ButtonSelected;
        spawnedRecipe.ButtonDeselected += RecipeMenuSelectionButton_ButtonDeselected;
      }

      UpdateFirstActiveButtonInteractabilityHandler();
    }

    /// <summary>
    /// Call after Init; it rebinds every button with its menu state and callbacks, re-sorts the
    /// list, and resets all filters and the remembered selection.
    /// </summary>
    public void FillData(MenuService menuService, Action<Recipe> performOnRecipeSelection)
    {
      var selected = menuService.MenuItemsManager.AvailableRecipes;
      var lastFavouriteRecipes = menuService.MenuItemsManager.LastNonContestMenu;

      for (int i = 0; i < spawnedRecipes.Count; i++)
      {
        var spawnedRecipe = spawnedRecipes[i];
        var recipe = spawnedRecipe.Recipe;
        // A filter left on at the last close hid some buttons; with the filters cleared below
        // every button shows again.
        spawnedRecipe.gameObject.SetActive(true);
        spawnedRecipe.SetData(spawnedRecipe.Recipe, ShowRecipeDetails, spawnedRecipe.BasicBuyAction,
            spawnedRecipe.BasicUpgradeAction, performOnRecipeSelection, () => SelectedRecipesChanged?.Invoke(),
            selected.Contains(recipe.ID),
            lastFavouriteRecipes.Contains(recipe.ID));
      }

      // Sorting uses the IsSelectedForMenu and IsAvailableForMenu states just set by SetData.
      ReorganizeList();
      CurrentFilters = new List<int>();
      // Clears the filter mark on every promoted-product group so it matches the emptied filter
      // list.
      foreach (var group in GUIMenuSelection.Me.GUIRecipeMenuCreationView.PromotedProductsInfoGroups)
      {
        group.SetFilterValue(false);
      }

      filteringInfo.SetActive(false);
      activeRecipes = spawnedRecipes;
      UpdateFirstActiveButtonInteractabilityHandler();
      recipeDetailsWrapper.Hide();
      gameObject.SetActive(true);
      lastSelected = null;
    }

    /// <summary>
    /// Toggles the given product's filter on or off. A null product changes no filter and only
    /// re-applies the current ones.
    /// </summary>
    public void ApplyNewFilter(RecipeMenuPromotedProduct filteringProduct)
    {
      if (filteringProduct != null)
      {
        if (CurrentFilters.Contains(filteringProduct.ProductID))
        {
          filteringProduct.SetFilterValue(false);
          CurrentFilters.Remove(filteringProduct.ProductID);
        }
        else
        {
          filteringProduct.SetFilterValue(true);
          CurrentFilters.Add(filteringProduct.ProductID);
        }
      }

      if (CurrentFilters.Count == 0)
      {
        foreach (var recipeToHide in spawnedRecipes)
        {
          recipeToHide.gameObject.SetActive(true);
        }

        activeRecipes = spawnedRecipes;

        SelectDefaultButton();
        UpdateFirstActiveButtonInteractabilityHandler();
        GUIMenuSelection.Me.GUIRecipeMenuCreationView.OnSelectableRecipesChanged();

        filteringInfo.SetActive(false);
      }
      else
      {
        filteringInfo.SetActive(true);

        // Example: with filters for products 4 and 9, a recipe whose needed products are {4, 7}
        // stops at 9 and stays hidden. A recipe needing {4, 9, 2} is shown.
        foreach (var recipeButton in spawnedRecipes)
        {
          var recipe = WIUtils.TemporalSingleton<RecipesManager>.Me.GetRecipeTemplate(recipeButton.Recipe.ID);
          bool show = false;
          foreach (var filter in CurrentFilters)
          {
            if (!recipe.GetRecipeNeededProducts(true).Contains(filter))
            {
              show = false;
              break;
            }

            show = true;
          }

          recipeButton.gameObject.SetActive(show);
        }

        // Rebuilt from spawnedRecipes, so the visible buttons stay in the sorted order.
        activeRecipes = spawnedRecipes.Where(x => x.gameObject.activeSelf).ToList();
        UpdateFirstActiveButtonInteractabilityHandler();
        SelectDefaultButton();
        GUIMenuSelection.Me.GUIRecipeMenuCreationView.OnSelectableRecipesChanged();
      }
    }

    /// <summary>
    /// Walks children in sibling order and stops at the first active child that has a handler. If
    /// no child is active, the previous value stays.
    /// </summary>
    private void UpdateFirstActiveButtonInteractabilityHandler()
    {
      for (int i = 0; i < contentParent.childCount; i++)
      {
        var item = contentParent.GetChild(i).gameObject;

        if (item.activeInHierarchy)
        {
          ButtonInteractabilityHandler = item.GetComponentInChildren<RecipeMenuTutorialButtonInteractabilityHandler>(true);
          
          if (ButtonInteractabilityHandler != null)
            break;
        }
      }
    }

    /// <summary>
    /// Only acts under joystick control. It prefers the last selected button if it is still
    /// visible, otherwise the first visible button, otherwise it clears the selection.
    /// </summary>
    public void SelectDefaultButton()
    {
      if (!Game.Input.JoystickControl)
        return;

      if (lastSelected != null && lastSelected.gameObject.activeSelf)
      {
        EventSystem.current.SetSelectedGameObject(lastSelected.gameObject);
        SetNavigationForButton(activeRecipes, lastSelected);
        return;
      }

      var candidate = spawnedRecipes.FirstOrDefault(x => x.gameObject.activeSelf);
      if (candidate != null && candidate.gameObject.activeSelf)
      {
        EventSystem.current.SetSelectedGameObject(candidate.gameObject);
      }
      else
      {
        EventSystem.current.SetSelectedGameObject(null);
      }
    }

    /// <summary>
    /// Sibling indices are reset to match the sorted list, so the on-screen layout follows the same
    /// order.
    /// </summary>
    private void ReorganizeList()
    {
      spawnedRecipes.Sort(CompareRecipeButtons);

      for (int i = 0; i < spawnedRecipes.Count; i++)
      {
        spawnedRecipes[i].transform.SetSiblingIndex(i);
      }
    }
    public void RefreshButtons()
    {
      foreach (var spawnedRecipe in spawnedRecipes)
      {
        if (spawnedRecipe.gameObject.activeSelf)
          spawnedRecipe.RefreshButton();
      }
    }
    /// <summary>
    /// Recipes on the menu come first, ordered by workload. Next come available recipes, then the
    /// rest, each by workload. Example: a selected recipe with workload 5 sorts before an
    /// unselected available recipe with workload 1.
    /// </summary>
    private int CompareRecipeButtons(RecipeMenuSelectionButton a, RecipeMenuSelectionButton b)
    {
      if (a.IsSelectedForMenu && !b.IsSelectedForMenu)
        return -1;
      if (!a.IsSelectedForMenu && b.IsSelectedForMenu)
        return 1;

      if (a.IsSelectedForMenu && b.IsSelectedForMenu)
        return a.Recipe.WorkloadIntensity.CompareTo(b.Recipe.WorkloadIntensity);

      if (a.IsAvailableForMenu && !b.IsAvailableForMenu)
        return -1;
      if (!a.IsAvailableForMenu && b.IsAvailableForMenu)
        return 1;

      return a.Recipe.WorkloadIntensity.CompareTo(b.Recipe.WorkloadIntensity);
    }

    private void ShowRecipeDetails(Recipe recipe, bool showUpgraded)
    {
      recipeListParent.SetActive(false);
      recipeDetailsWrapper.Show(recipe, showUpgraded, HandleRecipeDetailsViewClosed);
    }

    /// <summary>
    /// Brings the list back and hides the details view.
    /// </summary>
    public void HandleRecipeDetailsViewClosed()
    {
      recipeListParent.SetActive(true);
      contentParent.gameObject.SetActive(true);
      Hide();
    }

    public void Hide()
    {
      recipeDetailsWrapper.Hide();
    }

    /// <summary>
    /// Finds the button with this recipe ID and calls its SelectedRecipeForMenu.
    /// </summary>
    public void RemoveRecipe(int recipeID)
    {
      var buttonToHide = spawnedRecipes.FirstOrDefault(x => x.Recipe.ID == recipeID);
      buttonToHide.SelectedRecipeForMenu();
    }

    /// <summary>
    /// Treats the list as rows of three. Up goes one row up, or to the last button from the top
    /// row. Down takes the same column in the next row, or else the last button in that row. If
    /// that row does not exist, it wraps to the first button. Example with 7 buttons: index 5 gets
    /// down 6, and index 6 gets down 0. Left leaves the grid from column 0, and right leaves it
    /// from column 2 or the last button.
    /// </summary>
    private void SetNavigationForButton(List<RecipeMenuSelectionButton> recipeButtons,
        RecipeMenuSelectionButton button)
    {
      int index = recipeButtons.IndexOf(button);
      // A filter may have hidden the button before its delayed call came.
      if (index < 0)
        return;
      Selectable up = index >= 3 ? recipeButtons[index - 3].Selectable : recipeButtons[recipeButtons.Count - 1].Selectable;
      Selectable down = recipeButtons[0].Selectable;

      for (int i = index + 3; ; i--)
      {
        if (i < recipeButtons.Count)
        {
          down = recipeButtons[i].Selectable;
          break;
        }

        if (i % 3 == 0)
          break;
      }

      Selectable left = index % 3 == 0 ? selectOnLeft : recipeButtons[index - 1].Selectable;

      Selectable right = index % 3 == 2 || index + 1 >= recipeButtons.Count
          ? selectOnRight
          : recipeButtons[index + 1].Selectable;

      recipeButtons[index].SetupNavigation(up, down, left, right);
    }

    private void RecipeMenuSelectionButton_ButtonDeselected(RecipeMenuSelectionButton button)
    {
      button.SetupNavigation(null, null, null, null);
    }

    /// <summary>
    /// Navigation is set after navigationDelay and reads activeRecipes at that moment, so a filter
    /// change during the delay is taken into account.
    /// </summary>
    private void RecipeMenuSelectionButton_ButtonSelected(RecipeMenuSelectionButton button)
    {
      lastSelected = button;
      DOTween.Sequence().AppendInterval(navigationDelay).OnComplete(() =>
      {
        SetNavigationForButton(activeRecipes, button);
      });
    }
  }

  /// <summary>
  /// A selectable placeholder that, one frame after gamepad selection, passes focus on. It sends
  /// focus to the recipe grid if visible, else to the first active details element, else to its own
  /// left neighbour.
  /// </summary>
  public class GUIRecipeMenuAvailableRecipesNavigationHelper : Selectable
  {
    [SerializeField] private GUIRecipeMenuAvailableRecipes guiAvailableRecipes;
    [SerializeField] private List<Selectable> detailsDefaultElements;

    public override void OnSelect(BaseEventData eventData)
    {
      if (!Game.Input.JoystickControl) return;

      base.OnSelect(eventData);
      StartCoroutine(DelayedRedirect());
    }

    private IEnumerator DelayedRedirect()
    {
      // Waits one frame so the redirect happens after the event system has finished the current
      // selection.
      yield return null;

      if (guiAvailableRecipes.gameObject.activeInHierarchy)
      {
        guiAvailableRecipes.SelectDefaultButton();
        yield break;
      }

      foreach (var element in detailsDefaultElements)
      {
        if (element.gameObject.activeInHierarchy)
        {
          EventSystem.current.SetSelectedGameObject(element.gameObject);
          yield break;
        }
      }

      if (navigation.selectOnLeft != null)
        EventSystem.current.SetSelectedGameObject(navigation.selectOnLeft.gameObject);
    }
  }
}
