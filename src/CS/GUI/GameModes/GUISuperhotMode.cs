/*
 * Superhot mode screen: it restores and saves a tutorial on or off choice across visits, and on
 * play raises the base OnPlay event before starting the mode.
 */
namespace CS.GUI.GameModes
{
    using UnityEngine;

    public class GUISuperhotMode : GUIGameMode
    {
        public const string TutorialSelectionPrefID = "SuperhotTutorialSelectionPrefID";
        
        [SerializeField] private GUISettingsArrows tutorialSelection;

        public override void Init()
        {
            base.Init();
        }

        public override void Show()
        {
            base.Show();
            this.tutorialSelection.Value = PlayerPrefs.GetInt(TutorialSelectionPrefID, 1);
        }
        
        public override void Hide()
        {
            base.Hide();
            PlayerPrefs.SetInt(TutorialSelectionPrefID, this.tutorialSelection.Value);
        }

        protected override void Play()
        {
            // Calls base.Play, so the OnPlay event fires before the mode starts.
            base.Play();
            GUIMenu.Me.GameModesUI.SuperhotMode();
        }
    }
}
