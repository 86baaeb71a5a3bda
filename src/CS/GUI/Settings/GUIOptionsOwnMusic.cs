/*
 * The player's own music: the folder of music files the radio plays from.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CS.Settings.INI;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.Settings
{
    public class GUIOptionsOwnMusic : MonoBehaviour
    {
        [SerializeField] private InputField folderField;

        public string DefaultFolder => Path.Combine(Application.persistentDataPath, "Music");

        /// <summary>The music files found in the chosen folder at the last load.</summary>
        public List<string> Tracks { get; private set; } = new List<string>();

        /// <summary>Shows the saved folder before the page first saves it.</summary>
        private void Awake()
        {
            folderField.text = GlobalConfig.GetString("music", "folder", string.Empty);
        }

        public void LoadMusic()
        {
            string folder = string.IsNullOrEmpty(folderField.text) ? DefaultFolder : folderField.text;
            GlobalConfig.SetString("music", "folder", folder);
            Tracks = Directory.Exists(folder)
                ? Directory.GetFiles(folder).Where(f => f.EndsWith(".mp3") || f.EndsWith(".ogg") || f.EndsWith(".wav")).ToList()
                : new List<string>();
        }

        public void ReturnToDefault()
        {
            folderField.text = DefaultFolder;
        }
    }
}
