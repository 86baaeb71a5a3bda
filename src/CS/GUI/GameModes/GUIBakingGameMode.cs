/*
 * Screen for the paid baking mode. It sets the baking DLC ID so the inherited check shows either a
 * buy or a play button. The tutorial choice is locked while the add-on is not owned. Play starts
 * baking in "BakingKitchen" with that choice.
 */
namespace CS.GUI.GameModes
{
    using UnityEngine;

    public class GUIBakingGameMode : GUIDLCGameMode
    {
        private const string TutorialSelectionPrefID = "BakingTutorialSelection";
        private const string BakingDlcId = "cakescookies";
        
        [SerializeField] protected GUISettingsArrows tutorialSelection;

        public override void Show()
        {
            // Set before base.Show, which reads DlcID to choose the buy or play view.
            this.DlcID = BakingDlcId;
            base.Show();
            this.tutorialSelection.Value = PlayerPrefs.GetInt(TutorialSelectionPrefID, 1);
        }

        public override void Hide()
        {
            base.Hide();
            PlayerPrefs.SetInt(TutorialSelectionPrefID, this.tutorialSelection.Value);
        }

        protected override void ShowBuyView()
        {
            base.ShowBuyView();
            this.tutorialSelection.interactable = false;
        }

        protected override void ShowPlayView()
        {
            base.ShowPlayView();
            this.tutorialSelection.interactable = true;
        }
        
        protected override void Play()
        {
            // Any index above 0 counts as tutorial on.
            GUIMenu.Me.GameModesUI.Baking("BakingKitchen", this.tutorialSelection.Value > 0);
        }
    }
}
