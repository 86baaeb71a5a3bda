/*
 * Screen for the paid Food Network mode. Show sets the DLC ID, the slider ranges and the recipe
 * option labels, runs the base ownership check, then restores saved settings; Hide stores them.
 * Play scales the sliders back up and starts the mode in "FoodNetworkKitchen" with the time limit,
 * star goal, recipe set and tutorial choice. In buy view all four settings are locked.
 */
namespace CS.GUI.GameModes
{
    using UnityEngine;
    using UnityEngine.UI;

    public class GUIFoodNetworkGameMode : GUIDLCGameMode
    {
        private const string tutorialSelectionPrefID = "tutorialSelectionPrefID2";
        private const string recipeSelectionPrefID = "recipeSelectionPrefID2";
        private const string foodnetworkTimeLimitPrefID = "foodnetworkTimeLimitPrefID";
        private const string foodnetworkStarGoalPrefID = "foodnetworkStarGoalPrefID";
        private const string FoodNetworkDlcId = "dlc1";
        
        [SerializeField] protected GUISettingsArrows recipesSelection;
        [SerializeField] protected Slider timeSelection;
        [SerializeField] protected Slider starsSelection;
        [SerializeField] protected GUISettingsArrows tutorialSelection;

        /// <summary>
        /// Both sliders hold their real value divided by this; Play multiplies by it again.
        /// </summary>
        private const int settingsValueMultiplier = 5;
        
        protected override void Play()
        {
            // Example: the default time slider value of 4 gives a time limit of 20, and the
            // default star value of 2 gives a goal of 10.
            int timeLimit = (int)this.timeSelection.value * settingsValueMultiplier;
            int goalAmount = (int)this.starsSelection.value * settingsValueMultiplier;
            bool withExtendRecipes = this.recipesSelection.Value == 1;
            bool withTutorial = this.tutorialSelection.Value == 1;

            GUIMenu.Me.GameModesUI.FoodNetwork("FoodNetworkKitchen", timeLimit, goalAmount, withExtendRecipes, withTutorial);
        }

        public override void Show()
        {
            this.DlcID = FoodNetworkDlcId;
            // The time range is divided as a float, while the star range below is divided without
            // that cast.
            this.timeSelection.minValue = Constants.minTimeSet / (float)settingsValueMultiplier;
            this.timeSelection.maxValue = Constants.maxTimeSet / (float)settingsValueMultiplier;
            this.starsSelection.minValue = Constants.minStarCollect / settingsValueMultiplier;
            this.starsSelection.maxValue = Constants.maxStarCollect / settingsValueMultiplier;
            // Option 0 is the DLC recipes alone and option 1 adds the base kitchen recipes; index
            // 1 sets withExtendRecipes in Play.
            this.recipesSelection.TextValues = new string[] { Localization.Get("gmode_DLC_01"), $"{Localization.Get("gmode_DLC_01")} & {Localization.Get("kitchen_BaseKitchen")}" };
            
            // Labels and ranges are set before base.Show and saved values are restored after it,
            // so each restored value is clamped to the new range.
            base.Show();

            this.recipesSelection.Value = PlayerPrefs.GetInt(recipeSelectionPrefID, 1);
            this.tutorialSelection.Value = PlayerPrefs.GetInt(tutorialSelectionPrefID, 1);
            // The defaults are in slider units, matching what Hide saves.
            this.timeSelection.value = PlayerPrefs.GetFloat(foodnetworkTimeLimitPrefID, 4);
            this.starsSelection.value = PlayerPrefs.GetFloat(foodnetworkStarGoalPrefID, 2);
        }

        public override void Hide()
        {
            base.Hide();

            PlayerPrefs.SetInt(recipeSelectionPrefID, this.recipesSelection.Value);
            PlayerPrefs.SetInt(tutorialSelectionPrefID, this.tutorialSelection.Value);
            PlayerPrefs.SetFloat(foodnetworkTimeLimitPrefID, this.timeSelection.value);
            PlayerPrefs.SetFloat(foodnetworkStarGoalPrefID, this.starsSelection.value);
        }

        protected override void ShowBuyView()
        {
            base.ShowBuyView();
            
            // The chained assignment gives all four controls the same value.
            this.recipesSelection.interactable = this.timeSelection.interactable = this.starsSelection.interactable = this.tutorialSelection.interactable = false;
        }

        protected override void ShowPlayView()
        {
            base.ShowPlayView();
            
            this.recipesSelection.interactable = this.timeSelection.interactable = this.starsSelection.interactable = this.tutorialSelection.interactable = true;
        }
    }
}
