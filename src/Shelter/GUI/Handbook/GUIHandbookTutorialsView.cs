/*
 * Runs the tutorials page of the handbook. On open it hooks the grid, spawns the list and confirms
 * the first entry so its tutorial is shown at once; it then passes search text and sort clicks to
 * the grid. HandbookAfterClose removes the same handlers, so opens and closes must stay paired.
 * While the view is active under joystick control, Update keeps the default selection on the last
 * selected entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using Shelter.Tutorial;
using CS.GUI;
using LanleTix;

namespace Shelter.GUI.Handbook
{
    public class GUIHandbookTutorialsView : GUIHandbookViewBase
    {
        [SerializeField] private GUIHandbookTutorialsGrid tutorialsGrid = null;
        [SerializeField] private GUIHandbookTutorialPresentation tutorialPresentation = null;
        [SerializeField] private TMP_InputField searchInputField = null;
        /// <summary>
        /// Sort controls for the tutorial list; each click sets the grid's sort type and
        /// re-highlights the matching controls.
        /// </summary>
        [SerializeField] private List<GUIHandbookSortControl> recipesGridContentSortControls = null;
        
        [SerializeField] private GameObject selectInputHint = null;

        public override bool IsUsingKeyboardInput => EventSystem.current?.currentSelectedGameObject == searchInputField?.gameObject;

        public override void BecameActiveView()
        {
            // Refreshes the sort highlights, drops any focused element and shows the select hint,
            // which BecameInactiveView hides again.
            base.BecameActiveView();
            UpdateGridSortControlsSelectedState();
            EventSystem.current.SetSelectedGameObject(null);
            selectInputHint.SetActiveWithNullCheck(true);
        }

        public override void BecameInactiveView()
        {
            base.BecameInactiveView();
            selectInputHint.SetActiveWithNullCheck(false);
        }

        public override void HandbookBeforeOpen()
        {
            base.HandbookBeforeOpen();
            // The handler is attached before ConfirmFirstElement so the request that call raises
            // reaches this view and the presentation shows the first tutorial.
            tutorialsGrid.TutorialPresentationRequested += HandleOnTutorialPresentationRequested;
            tutorialsGrid.SpawnTutorials();
            tutorialsGrid.ConfirmFirstElement();
            searchInputField.onValueChanged.AddListener(SearchInputFieldOnValueChanged);
            
            foreach (GUIHandbookSortControl sortControl in recipesGridContentSortControls)
            {
                sortControl.Clicked += TutorialsSortControlOnClicked;
            }
        }

        public override void HandbookAfterClose()
        {
            base.HandbookAfterClose();

            tutorialsGrid.TutorialPresentationRequested -= HandleOnTutorialPresentationRequested;
            searchInputField.onValueChanged.RemoveListener(SearchInputFieldOnValueChanged);
            
            foreach (GUIHandbookSortControl sortControl in recipesGridContentSortControls)
            {
                sortControl.Clicked -= TutorialsSortControlOnClicked;
            }
        }

        protected virtual void Update()
        {
            // Only joystick control needs the default selection kept; with mouse input this view
            // does nothing per frame.
            if (IsActiveView && Game.Input.JoystickControl)
            {
                HandleInput();
            }
        }

        private void HandleOnTutorialPresentationRequested(ShelterTutorialConfigurationData tutorialConfigurationData)
        {
            tutorialPresentation.ShowTutorial(tutorialConfigurationData);
        }
        
        private void TutorialsSortControlOnClicked(GUIHandbookSortControl<GenericGridContentSortType> control)
        {
            tutorialsGrid.ApplySortType(control.SortType);
            UpdateGridSortControlsSelectedState();
        }
        
        private void SearchInputFieldOnValueChanged(string searchValue)
        {
            tutorialsGrid.ApplySearch(searchValue);
        }
        
        void UpdateGridSortControlsSelectedState()
        {
            foreach (GUIHandbookSortControl sortControl in recipesGridContentSortControls)
            {
                sortControl.SetSelected(sortControl.SortType == tutorialsGrid.CurrentSortType);
            }
        }

        private void HandleInput()
        {
            // When no entry has been selected yet, nothing is passed to GUISelectionUtils.
            if (!LanleTix.Extensions.IsNull(tutorialsGrid.SelectedElement))
            {
                GUISelectionUtils.TrySelectDefaultElementForJoystick(tutorialsGrid.SelectedElement.gameObject);
            }
        }

    }
}
