/*
 * The player's own music: the folder of music files the radio plays from.
 */
using System.IO;
using CS.Settings.INI;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.Settings
{
    public class GUIOptionsOwnMusic : MonoBehaviour
    {
        [SerializeField] private InputField folderField;

        public string DefaultFolder => Path.Combine(Application.persistentDataPath, "Music");

        /// <summary>Shows the saved folder before the page first saves it.</summary>
        private void Awake()
        {
            folderField.text = GlobalConfig.GetString("music", "folder", string.Empty);
        }

        public void LoadMusic()
        {
            string folder = string.IsNullOrEmpty(folderField.text) ? DefaultFolder : folderField.text;
            GlobalConfig.SetString("music", "folder", folder);
        }

        public void ReturnToDefault()
        {
            folderField.text = DefaultFolder;
        }
    }
}
