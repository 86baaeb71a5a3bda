/*
 * Shelter add-on mode panel: the tutorial selector row is shown only after a stored flag marks the
 * shelter tutorial as completed. The tutorial choice is kept in PlayerPrefs between visits, and
 * play starts the shelter kitchen with fast delivery switched on.
 */
using CS;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace CS.GUI.GameModes
{
    public class GUIShelterGameMode : GUIDLCGameMode
    {
        private const string TutorialSelectionPrefID = "ShelterTutorialSelection";
        private const string SHELTER_DLC_ID = "shelter";

        [SerializeField]
        protected GUISettingsArrows tutorialSelection;

        [SerializeField]
        GameObject tutorialSelectionParent;

        public override void Show()
        {
            DlcID = SHELTER_DLC_ID;

            // The row's visibility is settled before base.Show, alongside the add-on id.
            SetTutorialSelectionState();

            base.Show();

            tutorialSelection.Value = PlayerPrefs.GetInt(TutorialSelectionPrefID, 1);
        }

        public override void Hide()
        {
            base.Hide();

            PlayerPrefs.SetInt(TutorialSelectionPrefID, tutorialSelection.Value);
        }

        void SetTutorialSelectionState()
        {
            // The flag must equal exactly 1. When the key is missing it defaults to 0, which keeps
            // the selector row hidden.
            bool active = PlayerPrefs.GetInt("ShelterTutorialCompleted", 0) == 1;

            tutorialSelectionParent.SetActive(active);
        }

        protected override void ShowPlayView()
        {
            base.ShowPlayView();

            tutorialSelection.interactable = true;          
        }

        protected override void Play()
        {
            // A selector value above zero enables the tutorial. The third argument always passes
            // fast delivery as on.
            GUIMenu.Me.GameModesUI.Shelter("ShelterKitchen", tutorialSelection.Value > 0, true);
        }
    }
}
