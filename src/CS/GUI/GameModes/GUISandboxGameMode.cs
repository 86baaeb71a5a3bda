/*
 * Lists every kitchen that supports one of the four sandbox game states, lets the player pick one
 * and starts the sandbox variant for that kitchen. Changing the kitchen updates the DLC ID used by
 * the inherited buy or play check, refreshes the extra settings panel for that kitchen and runs
 * the base Show again. The chosen kitchen index is saved in Hide and restored in Show.
 */
namespace CS.GUI.GameModes
{
    using System.Collections.Generic;
    using UnityEngine;
    public class GUISandboxGameMode : GUIDLCGameMode
    {
        private const string KITCHEN_SELECTION_PREF_ID = "kitchenSandboxSelectionPref";

        private const string BAKING_KITCHEN_ID = "BakingKitchen";   
        private const string PIZZA_KITCHEN_ID = "PizzaKitchen";
        private const string SHELTER_KITCHEN_ID = "ShelterKitchen";

        /// <summary>
        /// This order sets the order of the kitchen list, since Init appends each game state's
        /// kitchens in turn.
        /// </summary>
        private readonly GameState[] gameTypes = { GameState.Sandbox, 
                                                     GameState.BakingSandbox,
                                                     GameState.PizzaSandbox, 
                                                     GameState.ShelterSandbox };

        /// <summary>
        /// Keys are kitchen IDs and values are the DLC IDs used for the purchase check; kitchens
        /// not listed here have no DLC ID.
        /// </summary>
        public readonly Dictionary<string, string> DlcIDToGameStateBindsCollection = new Dictionary<string, string>()
        {
            {BAKING_KITCHEN_ID, "cakescookies"},
            {PIZZA_KITCHEN_ID, "pizza"},
            {SHELTER_KITCHEN_ID, "shelter"},
        };

        [SerializeField] protected GUIKitchenSceneSelection sceneSelection;

        [SerializeField] protected GUIGameModeExtraSettings extraSettings;

        /// <summary>
        /// Resolves the selection through the kitchen data, and the comparisons below use this ID
        /// rather than the raw selection value.
        /// </summary>
        public string SelectedKitchenId => Kitchens.GetKitchenData(this.sceneSelection.SelectedKitchenID).ID;

        protected override void Play()
        {
            // Each DLC kitchen starts its own sandbox variant, and any other kitchen falls through
            // to the base sandbox. The raw selection ID, not SelectedKitchenId, is what gets
            // passed on.
            if (this.SelectedKitchenId == BAKING_KITCHEN_ID)
            {
                GUIMenu.Me.GameModesUI.BakingSandboxGame(this.sceneSelection.SelectedKitchenID);
                return;
            }

            if (this.SelectedKitchenId == PIZZA_KITCHEN_ID)
            {
                GUIMenu.Me.GameModesUI.PizzaSandboxGame(this.sceneSelection.SelectedKitchenID);
                return;
            }
            if (this.SelectedKitchenId == SHELTER_KITCHEN_ID)
            {
                GUIMenu.Me.GameModesUI.ShelterSandboxGame(this.sceneSelection.SelectedKitchenID);
                return;
            }
 
            GUIMenu.Me.GameModesUI.BaseSandboxGame(this.sceneSelection.SelectedKitchenID);
        }

        public override void Init()
        {
            base.Init();
            this.sceneSelection.Arrows.OnValueChanged += this.KitchenSelectionOnValueChanged;
            List<string> kitchens = new List<string>();

            foreach (var gameType in this.gameTypes)
            {
                kitchens.AddRange(Kitchens.GetAllKitchenIDsWithGameMode(gameType));
            }
            // The starting index is the position of SHELTER_KITCHEN_ID in the list; IndexOf gives
            // -1 if it is absent.
            this.sceneSelection.SetKitchenIDs(kitchens.ToArray(), this.gameTypes, null, kitchens.IndexOf(SHELTER_KITCHEN_ID));
            
            // Runs after SetKitchenIDs, so SelectedKitchenId already reflects the new kitchen
            // list.
            extraSettings.Init(SelectedKitchenId);
            // DlcID is not set here; only KitchenSelectionOnValueChanged assigns it.
            ShouldCheckDlcStatus = IsDlcKitchen();
        }

        private void UpdateExtraSettingVisibility()
        {
            extraSettings.UpdateState(SelectedKitchenId);
        }
        
        private void KitchenSelectionOnValueChanged(int id)
        {
            this.ShouldCheckDlcStatus = this.IsDlcKitchen();
            // Cleared first, so switching from a DLC kitchen to another kitchen does not keep the
            // old DLC ID.
            this.DlcID = string.Empty;
            if (this.DlcIDToGameStateBindsCollection.TryGetValue(this.SelectedKitchenId, out string dlcID))
            {
                this.DlcID = dlcID;
            }
            
            UpdateExtraSettingVisibility();
            
            // Calls base.Show rather than this.Show, so the saved kitchen index is not reloaded
            // over the choice just made; the buy or play view and the navigation are rebuilt.
            base.Show();
        }

        /// <summary>
        /// Checks the same three kitchens that are keys of DlcIDToGameStateBindsCollection.
        /// </summary>
        private bool IsDlcKitchen()
        {
            return this.SelectedKitchenId == BAKING_KITCHEN_ID 
                   || this.SelectedKitchenId == PIZZA_KITCHEN_ID
                   || this.SelectedKitchenId == SHELTER_KITCHEN_ID;
        }

        public override void Show()
        {
            base.Show();
            // Restored after base.Show; the default of 0 is the first listed kitchen.
            this.sceneSelection.Value = PlayerPrefs.GetInt(KITCHEN_SELECTION_PREF_ID, 0);
            
            UpdateExtraSettingVisibility();
        }

        public override void Hide()
        {
            base.Hide();
            PlayerPrefs.SetInt(KITCHEN_SELECTION_PREF_ID, this.sceneSelection.Value);
        }
    }
}
