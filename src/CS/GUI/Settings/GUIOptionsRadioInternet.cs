/*
 * The settings page's list of internet radio stations, saved to the radio and the settings.
 */
using System.Collections.Generic;
using CS.Settings.INI;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.Settings
{
    public class GUIOptionsRadioInternet : MonoBehaviour
    {
        [SerializeField] private Radio radio;
        [SerializeField] private List<InputField> stationFields = new List<InputField>();

        /// <summary>Shows the saved stations before the page first saves them.</summary>
        private void Awake()
        {
            for (int i = 0; i < stationFields.Count; i++)
            {
                stationFields[i].text = GlobalConfig.GetString("radio", "station" + i, string.Empty);
            }
        }

        public void Save()
        {
            radio.stations.Clear();
            for (int i = 0; i < stationFields.Count; i++)
            {
                radio.stations.Add(stationFields[i].text);
                GlobalConfig.SetString("radio", "station" + i, stationFields[i].text);
            }
        }
    }
}
