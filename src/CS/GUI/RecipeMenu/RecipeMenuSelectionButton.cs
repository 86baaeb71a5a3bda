/*
 * An available recipe in the recipe menu builder: a recipe card that is put on the day's menu or
 * taken off it, switches between the versions of an upgraded recipe, and takes its pad navigation
 * from the grid it stands in.
 */
using System;
using System.Linq;
using CS.GUI.ScreenUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CS.GUI.RecipeMenu
{
    public class RecipeMenuSelectionButton : ScreenGUIRecipeButton, ISelectHandler, IDeselectHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] private Selectable selectable;
        [SerializeField] private Button addToMenuButton;
        [SerializeField] private GameObject selectedMark;
        [SerializeField] private GameObject hoverMark;

        /// <summary>
        /// Called with a recipe each time it goes on or off the menu; a version switch while on the
        /// menu calls it twice, first with the old version and then with the new one.
        /// </summary>
        private Action<Recipe> performOnRecipeSelection;
        /// <summary>
        /// Runs after each toggle, purchase and version switch, once the card has been refreshed.
        /// </summary>
        private Action onSelectionChanged;
        /// <summary>
        /// Kept so that a version switch can hand the same callbacks to the card for the new
        /// recipe.
        /// </summary>
        private Action<Recipe, bool> showDetails;
        private Action<int> buyAction;
        private Action<int> upgradeAction;

        /// <summary>Set while the tutorial holds the button back: only adding to the menu may stay.</summary>
        public bool isInteractionLimited;

        public bool IsAvailableForMenu { get; private set; }
        /// <summary>
        /// Becomes true only while the recipe is available; for example, isAvailable false with
        /// isSelected true gives false.
        /// </summary>
        public bool IsSelectedForMenu { get; private set; }
        /// <summary>
        /// False while LimitInteraction holds the card back.
        /// </summary>
        public bool isInteractable => addToMenuButton.interactable;
        public Selectable Selectable => selectable;

        public event Action<RecipeMenuSelectionButton> ButtonSelected;
        public event Action<RecipeMenuSelectionButton> ButtonDeselected;

        private void Awake()
        {
            // Wired once, so every click acts on whatever recipe the last SetData gave.
            addToMenuButton.onClick.AddListener(SelectedRecipeForMenu);
        }

        public void SetData(Recipe recipe, Action<Recipe, bool> showDetails, Action<int> buyAction, Action<int> upgradeAction,
            Action<Recipe> performOnRecipeSelection, Action onSelectionChanged, bool isAvailable, bool isSelected)
        {
            SetData(recipe, showDetails, buyAction, upgradeAction);
            this.performOnRecipeSelection = performOnRecipeSelection;
            this.onSelectionChanged = onSelectionChanged;
            IsAvailableForMenu = isAvailable;
            IsSelectedForMenu = isAvailable && isSelected;
            RefreshButton();
        }

        /// <summary>
        /// Hides the base overload, so only calls made through this type store the callbacks here;
        /// calls through a ScreenGUIRecipeButton reference skip that step.
        /// </summary>
        public new void SetData(Recipe recipe, Action<Recipe, bool> showDetails, Action<int> buyAction, Action<int> upgradeAction)
        {
            this.showDetails = showDetails;
            this.buyAction = buyAction;
            this.upgradeAction = upgradeAction;
            base.SetData(recipe, showDetails, buyAction, upgradeAction);
        }

        /// <summary>Puts the recipe on the menu, or takes it off; only an owned recipe can be.</summary>
        public void SelectedRecipeForMenu()
        {
            // A recipe that is not owned ignores the click, leaving its state unchanged and
            // calling no callback.
            if (!IsAvailableForMenu)
            {
                return;
            }

            IsSelectedForMenu = !IsSelectedForMenu;
            performOnRecipeSelection?.Invoke(Recipe);
            RefreshButton();
            onSelectionChanged?.Invoke();
        }

        public override void RefreshButton()
        {
            base.RefreshButton();
            selectedMark.SetActive(IsSelectedForMenu);
        }

        /// <summary>A bought recipe may go on the menu at once.</summary>
        public override void BasicBuyAction(int recipeID)
        {
            // Unlike the base, this does not rebuild the parent list, so the card stays in place
            // and is only refreshed.
            IsAvailableForMenu = true;
            AfterPurchase();
        }

        /// <summary>The card shows the upgrade just bought.</summary>
        public void BasicUpgradeAction(int recipeID)
        {
            // The version is switched first so that the refresh shows the upgrade.
            ChangeRecipeVersion();
            AfterPurchase();
        }

        private void AfterPurchase()
        {
            RefreshButton();
            GUIMenuSelection.Me.GUIRecipeMenuCreationView.HandleFameAndCookingPointsDisplay();
            onSelectionChanged?.Invoke();
        }

        /// <summary>
        /// Walks down the upgrade chain, looking each time for a recipe whose UpgradeID is the
        /// current one: with A upgrading to B and B to C, starting at C it finds B, then A, and
        /// returns A. A recipe that nothing upgrades to is returned as it is.
        /// </summary>
        public Recipe GetMostDowngradedRecipeVersion(Recipe recipe)
        {
            RecipesManager recipes = RecipesManager.Me;
            Recipe lower;
            while ((lower = recipes.GetRecipes().FirstOrDefault(r => r.UpgradeID == recipe.ID)) != null)
            {
                recipe = lower;
            }

            return recipe;
        }

        /// <summary>Switches to the owned upgrade, or from the top back to the base version; a version on the menu is swapped there too.</summary>
        public void ChangeRecipeVersion()
        {
            var available = Game.Services.GetService<ClassicGameService>().MenuService.MenuItemsManager.AvailableRecipes;
            // With base A owned and upgrade B owned, A goes to B; at B with no owned upgrade, the
            // walk returns A. A lone recipe yields itself and the method returns.
            Recipe next = Recipe.UpgradeID != -1 && available.Contains(Recipe.UpgradeID)
                ? RecipesManager.Me.GetRecipeTemplate(Recipe.UpgradeID)
                : GetMostDowngradedRecipeVersion(Recipe);
            if (next == Recipe)
            {
                return;
            }

            if (IsSelectedForMenu)
            {
                // The same callback a toggle uses gets the old version, then the new one.
                performOnRecipeSelection?.Invoke(Recipe);
                performOnRecipeSelection?.Invoke(next);
            }

            SetData(next, showDetails, buyAction, upgradeAction);
            // Availability is checked again for the new version, but the selection state is kept.
            IsAvailableForMenu = available.Contains(next.ID);
            RefreshButton();
            onSelectionChanged?.Invoke();
        }

        /// <summary>Opens the recipe's details.</summary>
        public void Click()
        {
            // Runs whatever listener the last SetData put on the details button.
            infoButton.onClick.Invoke();
        }

        public void LimitInteraction(bool limited)
        {
            isInteractionLimited = limited;
            // The add button and the buy and upgrade buttons are held back together; the details
            // button is left alone.
            addToMenuButton.interactable = !limited;
            BuyRecipeButton.HandleInteractabilityDuringTutorial(!limited);
        }

        public void SetupNavigation(Selectable up, Selectable down, Selectable left, Selectable right)
        {
            // Explicit navigation replaces automatic navigation; a null neighbour means no move in
            // that direction.
            selectable.navigation = new Navigation
            {
                mode = Navigation.Mode.Explicit, selectOnUp = up, selectOnDown = down, selectOnLeft = left, selectOnRight = right,
            };
        }

        public void OnSelect(BaseEventData eventData)
        {
            // Raised when the EventSystem selects the card, so the owner can track focus.
            ButtonSelected?.Invoke(this);
        }

        public void OnDeselect(BaseEventData eventData)
        {
            ButtonDeselected?.Invoke(this);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Only the pointer drives the hover mark; selection goes through the events.
            hoverMark.SetActive(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            hoverMark.SetActive(false);
        }
    }
}
