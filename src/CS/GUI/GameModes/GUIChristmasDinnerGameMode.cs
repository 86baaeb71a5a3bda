/*
 * Builds a ChristmasDinnerData from the screen's sliders and tutorial arrows and starts the
 * Christmas dinner mode through the game modes UI. Init caches the configuration instance, and
 * Show uses it to set the slider ranges before restoring saved choices, so Init must run first.
 * Hide writes the current choices back to PlayerPrefs, so each visit starts where the last one
 * ended.
 */
namespace CS.GUI.GameModes
{
    using UnityEngine;
    using UnityEngine.UI;

    public class GUIChristmasDinnerGameMode : GUIGameMode
    {
        private const string TutorialSelectionPrefID = "ChristmasDinnerTutorialSelectionPrefID";
        private const string GameTimeSelectionPrefID = "ChristmasDinnerGameTimePrefID";
        private const string CardboardNumberPrefID = "ChristmasDinnerCardboardNumberPrefID";

        /// <summary>
        /// The game time slider holds the game time divided by this value, so each slider step is
        /// five time units; Play multiplies it back.
        /// </summary>
        private const int SettingsValueMultiplier = 5;
        [SerializeField]
        private Slider gameTimeSelection;
        [SerializeField]
        private Slider cardboardsNumberSelection;
        [SerializeField]
        private GUISettingsArrows tutorialSelection;

        private ChristmasDinnerConfigurationData configurationData;

        public override void Init()
        {
            this.configurationData = ChristmasDinnerConfigurationData.Instance;
        }

        protected override void Play()
        {
            // Example: a slider value of 6 gives a game time of 30.
            int gameTime = (int)this.gameTimeSelection.value * SettingsValueMultiplier;
            int cardboardNumber = (int)this.cardboardsNumberSelection.value;
            // Arrow index 1 means the tutorial is on; the saved default is 1, so it is on for a
            // first visit.
            bool withTutorial = this.tutorialSelection.Value == 1;

            ChristmasDinnerData data = new ChristmasDinnerData(gameTime, cardboardNumber, true, withTutorial);

            GUIMenu.Me.GameModesUI.ChristmasDinner(this.configurationData.KitchenID, data);
        }

        public override void Show()
        {
            // Ranges are set before the values are restored, since a Unity slider clamps its value
            // to its current range.
            this.gameTimeSelection.minValue = this.configurationData.MinGameTime / SettingsValueMultiplier;
            this.gameTimeSelection.maxValue = this.configurationData.MaxGameTime / SettingsValueMultiplier;
            
            this.cardboardsNumberSelection.minValue = this.configurationData.MinCardboardsNumber;
            this.cardboardsNumberSelection.maxValue = this.configurationData.MaxCardboardsNumber;
            
            base.Show();

            this.cardboardsNumberSelection.value = PlayerPrefs.GetInt(CardboardNumberPrefID, this.configurationData.DefaultCardboardsNumber);
            // Hide saves the raw slider value, so it comes back in the same slider units; the
            // default game time is in time units, so it is divided like the range.
            this.gameTimeSelection.value = PlayerPrefs.GetFloat(GameTimeSelectionPrefID, this.configurationData.DefaultGameTime / SettingsValueMultiplier);
            this.tutorialSelection.Value = PlayerPrefs.GetInt(TutorialSelectionPrefID, 1);
        }

        public override void Hide()
        {
            base.Hide();

            // Saved on every Hide, so the next Show restores the last choice.
            PlayerPrefs.SetInt(CardboardNumberPrefID, (int)this.cardboardsNumberSelection.value);
            PlayerPrefs.SetFloat(GameTimeSelectionPrefID, this.gameTimeSelection.value);
            PlayerPrefs.SetInt(TutorialSelectionPrefID, this.tutorialSelection.Value);
        }
    }
}
