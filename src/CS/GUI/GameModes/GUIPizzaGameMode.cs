/*
 * Pizza add-on mode panel: it sets its add-on id before the shared add-on logic runs. The panel
 * switches the tutorial selector off in the buy view and on in the play view, remembers the
 * tutorial choice in PlayerPrefs, and starts the pizza kitchen when played.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace CS.GUI.GameModes
{
    public class GUIPizzaGameMode : GUIDLCGameMode
    {
        private const string TutorialSelectionPrefID = "PizzaTutorialSelection";
        private const string PizzaDlcId = "pizza";

        [SerializeField]
        protected GUISettingsArrows tutorialSelection;

        public override void Show()
        {                       
            // The id has to be set before base.Show, which runs the shared add-on display logic.
            DlcID = PizzaDlcId;

            base.Show();

            tutorialSelection.Value = PlayerPrefs.GetInt(TutorialSelectionPrefID, 1);
        }

        public override void Hide()
        {
            base.Hide();

            PlayerPrefs.SetInt(TutorialSelectionPrefID, tutorialSelection.Value);
        }

        protected override void ShowBuyView()
        {
            base.ShowBuyView();

            tutorialSelection.interactable = false;
        }

        protected override void ShowPlayView()
        {
            base.ShowPlayView();

            tutorialSelection.interactable = true;
        }

        protected override void Play()
        {
            // Any selector value above zero turns the tutorial on, so a stored 1 starts with the
            // tutorial and 0 starts without it.
            GUIMenu.Me.GameModesUI.Pizza("PizzaKitchen", tutorialSelection.Value > 0);
        }
    }
}
