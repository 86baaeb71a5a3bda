/*
 * Hosts two recipe tabs and switches them with a button group: index 0 shows the pizza tab and
 * index 1 the sauce tab. InitView wires the group's listener and initializes both tab views. Each
 * time the view is shown it reapplies the stored selection. While the view is active under
 * joystick control, Update steps the tabs with the gamepad tab buttons. List rows call back into
 * ShowRecipeDetails and BuyRecipe.
 */
using Baking.GUI.PhoneUI;
using CS.GUI;
using CydaRia;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    [AddComponentMenu("UI Pizza Recipes List View")]
    public class RecipesListView : MobileAppView
    {
        #region Properties

        public bool IsInDoughRecipesView { get => pizzaRecipesTabView.gameObject.activeSelf; }
        public bool IsInSauceRecipesView { get => sauceRecipesTabView.gameObject.activeSelf; }

        #endregion

        #region UI references

        [Header("Tabs")]
        [SerializeField] private GUIButtonGroup tabs;
        
        [SerializeField] private PizzaRecipesTabView pizzaRecipesTabView;
        [SerializeField] private SauceRecipesTabView sauceRecipesTabView;

        [Header("Popups")]
        [SerializeField] private RecipePurchasePopup popup;

        #endregion

        #region Initialize

        protected override void InitView()
        {
            base.InitView();
            
            // init tabs
            tabs.AddListenerToButtons(ShowRecipes);
            
            // init tab views
            pizzaRecipesTabView.Init();
            sauceRecipesTabView.Init();
        }

        public void SelectTab(int index)
        {
            tabs.SelectIndex(index);
            // ShowRecipes is called directly after SelectIndex so the tab objects follow the new
            // index.
            ShowRecipes();
        }

        #endregion
        
        #region Public API

        protected override void OnShowView()
        {
            base.OnShowView();
            // Reselecting the stored index on show restores the tab the player last used.
            tabs.SelectIndex(tabs.SelectedIndex);
        }
        
        public void ShowRecipeDetails(PizzaRecipeBase recipe)
        {
            // The details view belongs to the phone controller; its data is prepared before Show
            // so it is filled when it appears.
            var detailsView = PhoneController.Me.GetView<PizzaRecipesApp, RecipeDetailsView>();
            detailsView.PrepareRecipeDetails(recipe);
            detailsView.Show();
        }

        public void BuyRecipe(PizzaRecipeBase recipe)
        {
            popup.Show("0 000", "u wanna?", AcceptRecipePurchase);
        }

        public void AcceptRecipePurchase()
        {
            
        }

        #endregion
        

        #region Private methods

        private void ShowRecipes()
        {
            // Each tab is active only when its index is selected; any index other than 0 or 1
            // hides both.
            pizzaRecipesTabView.gameObject.SetActive(tabs.SelectedIndex == 0);
            sauceRecipesTabView.gameObject.SetActive(tabs.SelectedIndex == 1);
        }

        #endregion

        #region Unity events
        
        
        private void Update()
        {
            // Gamepad tab switching only runs while this view is active and joystick control is
            // on.
            if (!Active || !Game.Input.JoystickControl) return;
            
            // The negative axis direction steps back and the positive one steps forward, and both
            // refresh the visible tab.
            if (Game.Input.UITabs.GetButtonDown(Rewired.AxisRange.Negative))
            {
                tabs.SelectPrevious();
                ShowRecipes();
            }
            else if (Game.Input.UITabs.GetButtonDown(Rewired.AxisRange.Positive))
            {
                tabs.SelectNext();
                ShowRecipes();
            }
            
        }

        #endregion

    }
}
