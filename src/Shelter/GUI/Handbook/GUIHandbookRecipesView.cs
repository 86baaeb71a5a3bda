/*
 * Drives the recipes page of the handbook. It spawns the recipe grid when the handbook opens,
 * passes search text and sort clicks to the grid, and switches between the grid and one recipe's
 * details. HandbookBeforeOpen attaches every handler and HandbookAfterClose detaches the same set,
 * so the two must stay paired or each open adds duplicate handlers. While the view is active,
 * Update watches for back input to leave the details and keeps a default joystick selection on the
 * first grid element. IsDisplayingRecipeDetails is the shared state: it drives the hints, the
 * joystick back flag and the DetailsViewStateChanged event.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LanleTix;
using CS.GUI;
using Object = UnityEngine.Object;

namespace Shelter.GUI.Handbook
{
    public class GUIHandbookRecipesView : GUIHandbookViewBase
    {
        /// <summary>
        /// Objects shown while the grid is up and hidden while details are open; the details list
        /// below is toggled the opposite way.
        /// </summary>
        [SerializeField] private List<GameObject> recipesGridPresentations = null;
        [SerializeField] private List<GameObject> recipesDetailsPresentations = null;
        
        [SerializeField] private GUIHandbookRecipeDetailsView recipeDetailsView = null;
        [SerializeField] private GUIHandbookRecipesGrid handbookRecipesGrid = null;
        [SerializeField] private TMP_InputField searchInputField = null;
        [SerializeField] private List<GUIHandbookSortControl> recipesGridContentSortControls = null;
        
        [SerializeField] private GameObject selectRecipeHint = null;
        [SerializeField] private GameObject backFromRecipeDetailsHint = null;
        [SerializeField] private GameObject pinUnpinRecipeHint = null;

        /// <summary>
        /// Raised with the new value every time IsDisplayingRecipeDetails is assigned, even when
        /// the value does not change.
        /// </summary>
        public event Action<bool> DetailsViewStateChanged = null;

        private bool isDisplayingRecipeDetails = false;
        public bool IsDisplayingRecipeDetails
        {
            get { return isDisplayingRecipeDetails; }
            private set
            {
                isDisplayingRecipeDetails = value;
                DetailsViewStateChanged?.Invoke(isDisplayingRecipeDetails);
            }
        }

        /// <summary>
        /// True only while the search field is the EventSystem's selected object; the null check
        /// keeps this false when there is no EventSystem.
        /// </summary>
        public override bool IsUsingKeyboardInput => !LanleTix.Extensions.IsNull(EventSystem.current) && EventSystem.current.currentSelectedGameObject == searchInputField.gameObject;
        /// <summary>
        /// Reports back input as taken by this view for as long as the flag is set.
        /// </summary>
        public override bool IsUsingJoystickBackInput => IsDisplayingRecipeDetails;
        public GUIHandbookRecipesGrid HandbookRecipesGrid => handbookRecipesGrid;
        

        public override void BecameActiveView()
        {
            base.BecameActiveView();
            UpdateHintsState();
            // Clears any selection so no element keeps focus from the previous view.
            EventSystem.current.SetSelectedGameObject(null);
        }

        public override void BecameInactiveView()
        {            
            base.BecameInactiveView();
            UpdateHintsState();
        }

        public override void HandbookBeforeOpen()
        {
            base.HandbookBeforeOpen();

            handbookRecipesGrid.SpawnRecipes();
            handbookRecipesGrid.RecipeDetailsRequested += HandleOnRecipeDetailsRequested;
            recipeDetailsView.BackClicked += HandleOnRecipeDetailsViewBackClicked;
            searchInputField.onValueChanged.AddListener(SearchInputFieldOnValueChanged);

            foreach (GUIHandbookSortControl sortControl in recipesGridContentSortControls)
            {
                sortControl.Clicked += RecipesSortControlOnClicked;
            }
            
            UpdateHintsState();
            UpdateGridSortControlsSelectedState();
            
            // Selection is cleared only when this page is already the active one, so another
            // active page keeps its focus.
            if (IsActiveView)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
        }

        public override void HandbookAfterClose()
        {
            base.HandbookAfterClose();

            handbookRecipesGrid.RecipeDetailsRequested -= HandleOnRecipeDetailsRequested;
            searchInputField.onValueChanged.RemoveListener(SearchInputFieldOnValueChanged);
            recipeDetailsView.BackClicked -= HandleOnRecipeDetailsViewBackClicked;
            
            foreach (GUIHandbookSortControl sortControl in recipesGridContentSortControls)
            {
                sortControl.Clicked -= RecipesSortControlOnClicked;
            }
        }

        protected virtual void Update()
        {
            if (IsActiveView)
            {
                HandleGenericInput();
            }
        }

        private void HandleGenericInput()
        {
            // Back or close while details are open returns to the grid, the same as the details
            // view's back button.
            if (IsDisplayingRecipeDetails && ShelterInputUtils.BackOrClose() )
            {
                HandleOnRecipeDetailsViewBackClicked();
            }
                        
            // Runs every frame: when the grid has a first element, it goes to
            // GUISelectionUtils.TrySelectDefaultElementForJoystick; when the grid is empty,
            // nothing is passed.
            GameObject defaultSelectionObject = handbookRecipesGrid.FirstGridElementGameObject();
            if (!LanleTix.Extensions.IsNull(defaultSelectionObject))
            {
                GUISelectionUtils.TrySelectDefaultElementForJoystick(defaultSelectionObject);
            }
        }

        private void SearchInputFieldOnValueChanged(string searchValue)
        {
            handbookRecipesGrid.ApplySearch(searchValue);
        }
        private void RecipesSortControlOnClicked(GUIHandbookSortControl<GenericGridContentSortType> control)
        {
            handbookRecipesGrid.ApplySortType(control.SortType);
            // Re-highlights the controls so only those whose SortType matches the grid's new sort
            // type show as selected.
            UpdateGridSortControlsSelectedState();
        }

        void UpdateGridSortControlsSelectedState()
        {
            foreach (GUIHandbookSortControl sortControl in recipesGridContentSortControls)
            {
                sortControl.SetSelected(sortControl.SortType == handbookRecipesGrid.CurrentSortType);
            }
        }

        #region Presentation

        private void HandleOnRecipeDetailsRequested(Recipe recipe)
        {
            // The flag is set before UpdateHintsState so that the back hint replaces the select
            // hint in the same call.
            IsDisplayingRecipeDetails = true;
            UpdateHintsState();
            handbookRecipesGrid.DeselectAll();

            recipeDetailsView.SetupForRecipe(recipe);
            recipeDetailsView.SetActive(true);

            recipesDetailsPresentations.ForEach(x => x.SetActiveWithNullCheck(true));
            recipesGridPresentations.ForEach(x => x.SetActiveWithNullCheck(false));
        }

        /// <summary>
        /// Also called from HandleGenericInput on back or close input, not only from the details
        /// view's BackClicked event.
        /// </summary>
        public void HandleOnRecipeDetailsViewBackClicked()
        {
            recipesDetailsPresentations.ForEach(x => x.SetActiveWithNullCheck(false));
            recipesGridPresentations.ForEach(x => x.SetActiveWithNullCheck(true));
            UpdateHintsState();
            
            // With a joystick, focus returns to the grid element of the recipe that was open,
            // found through the details view's CurrentRecipe.
            if (Game.Input.JoystickControl)
            {
                GUIHandbookRecipesGridElement foundGridElement = handbookRecipesGrid.FindGridElement(recipeDetailsView.CurrentRecipe);
                foundGridElement.SetSelected(true);
                EventSystem.current.SetSelectedGameObject(foundGridElement.gameObject);
            }

            // The flag is cleared one frame later, so IsUsingJoystickBackInput stays true for the
            // rest of the frame in which back was handled and the same press still counts as used
            // by this view; the hints follow the cleared flag.
            Game.Coroutines.StartWaitForNextFrame(() => { IsDisplayingRecipeDetails = false; UpdateHintsState(); });
            recipeDetailsView.SetActive(false);
        }
        #endregion

        /// <summary>
        /// All three hints are hidden while this view is inactive; the pin hint shows whenever it
        /// is active, in either mode.
        /// </summary>
        private void UpdateHintsState()
        {
            selectRecipeHint.SetActiveWithNullCheck(IsActiveView && !IsDisplayingRecipeDetails);
            backFromRecipeDetailsHint.SetActiveWithNullCheck(IsActiveView && IsDisplayingRecipeDetails);
            pinUnpinRecipeHint.SetActiveWithNullCheck(IsActiveView);
        }

        public bool IsRecipeDetailsOpened(int recipeID)
        {
            // An inactive details view counts as closed even if CurrentRecipe still holds the last
            // recipe shown.
            if (!recipeDetailsView.gameObject.activeInHierarchy) {
                return false;
            }
            return recipeDetailsView.CurrentRecipe != null && recipeDetailsView.CurrentRecipe.ID == recipeID;
        }

        /// <summary>
        /// Delegates to the grid; the bool result and the out Transform are whatever the grid
        /// returns.
        /// </summary>
        public bool GetRecipePosition(int recipeID, out Transform pos) {
            return handbookRecipesGrid.GetRecipePosition(recipeID, out pos);
        }
    }
}
