/*
 * Shows per-kitchen extra settings using a pool of arrow templates. UpdateState records the
 * kitchen and hides the whole panel when no entry exists for it. Otherwise it fills one template
 * per configured pref with its label and stored value before showing the panel. When the player
 * changes a template, Handle writes the new value to the pref at that template's index for the
 * current kitchen. Init subscribes to every template and applies the starting kitchen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Assertions;

namespace CS.GUI.GameModes
{
    using UnityEngine;

    public class GUIGameModeExtraSettings : MonoBehaviour
    {
        /// <summary>
        /// One entry per kitchen; lookups take the first entry whose kitchen ID matches.
        /// </summary>
        [SerializeField] private List<GameModeExtraSettingsData> gameModeToSettingNameIDs = new List<GameModeExtraSettingsData>();
        [SerializeField] private List<GUISettingsArrowsCustomizable> settings = new List<GUISettingsArrowsCustomizable>();

        private string currentSelectedKitchenID;
        
        public void Init(string startingKitchenID)
        {
            // Each call adds another subscription, so this runs once, from the sandbox screen's
            // one-time Init.
            settings.ForEach(setting => setting.OnValueChangedWithPref += Handle);
            UpdateState(startingKitchenID);
        }

        private void Handle(int value, int index)
        {
            var data = gameModeToSettingNameIDs.Find(gamemodedata => gamemodedata.KitchenID == currentSelectedKitchenID);
            if (data != null && data.PrefsWithLocalization.Count >= index)
            {
                // The template index matches the position of the pref in the kitchen's list, as
                // assigned in UpdateTempatesData.
                PlayerPrefs.SetInt(data.PrefsWithLocalization[index].Key, value);
            }
        }

        public void UpdateState(string currentKitchenID)
        {
            currentSelectedKitchenID = currentKitchenID;
            // The templates are filled before the panel is activated.
            UpdateVisibility(currentKitchenID, UpdateTemplatesState);
        }

        private void UpdateTemplatesState()
        {
            GameModeExtraSettingsData data = gameModeToSettingNameIDs.Find(gamemodedata => gamemodedata.KitchenID == currentSelectedKitchenID);

            if (data == null)
            {
                return;
            }
            
            HandleTemplatesCount(data.PrefsWithLocalization.Count);
            UpdateTempatesData(data.PrefsWithLocalization);
        }

        private void UpdateTempatesData(List<GameModeExtraSettingsPrefLoc> prefsWithLocalization)
        {
            for (int i = 0; i < prefsWithLocalization.Count; i++)
            {
                settings[i].gameObject.SetActive(true);
                // The settings list must hold at least as many templates as the kitchen has prefs;
                // an unsaved pref reads its DefaultValue.
                settings[i].SetData(prefsWithLocalization[i].Value, i, PlayerPrefs.GetInt(prefsWithLocalization[i].Key, prefsWithLocalization[i].DefaultValue));
            }
        }

        private void HandleTemplatesCount(int count)
        {
            // Example: with four templates and two prefs, templates 3 and 2 are hidden here, and 0
            // and 1 are shown and filled next.
            for (int i = settings.Count - 1; i >= count; i--)
            {
                settings[i].gameObject.SetActive(false);
            }
        }

        private void UpdateVisibility(string currentKitchenID, Action OnBeforeMakeVisible)
        {
            bool isVisible = gameModeToSettingNameIDs.Any(data => data.KitchenID == currentKitchenID);
            if (isVisible && OnBeforeMakeVisible != null)
            {
                OnBeforeMakeVisible();
            }
            gameObject.SetActive(isVisible);
        }
    }
    
    /// <summary>
    /// A kitchen ID plus the ordered prefs that fill its templates.
    /// </summary>
    [Serializable]
    public class GameModeExtraSettingsData
    {
        [SerializeField] protected string kitchenID;
        public string KitchenID => kitchenID;

        [SerializeField] private List<GameModeExtraSettingsPrefLoc> gamemodePrefs = new List<GameModeExtraSettingsPrefLoc>();
        public List<GameModeExtraSettingsPrefLoc> PrefsWithLocalization => gamemodePrefs;
    }

    /// <summary>
    /// The key is the PlayerPrefs key and the value is the localization ID of the label.
    /// </summary>
    [Serializable]
    public class GameModeExtraSettingsPrefLoc : WIUtils.SerializablePair<string, string>
    {
        /// <summary>
        /// Used when the pref has never been saved.
        /// </summary>
        [SerializeField] private int defaultValue;
        
        protected override string NiceName => Localization.Get(value);
        public int DefaultValue => defaultValue;
    }
}
