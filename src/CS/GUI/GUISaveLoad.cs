/*
 * The save and load window: saving asks for a new save's name, loading offers each save as a
 * choice that loads it; Back returns to the window that opened it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CS.GUI.Popups;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUISaveLoad : MonoBehaviour
    {
        public static GUISaveLoad Me { get; private set; }

        [SerializeField] private GUINewSaveNamePopup newSaveNamePopup;
        [SerializeField] private Transform savesList;
        [SerializeField] private Button saveChoiceTemplate;

        private Action onLoaded;
        private Action onBack;

        /// <summary>The saves on disk, newest first; the game's empty markers are no saves.</summary>
        public List<string> Saves => Directory.Exists(Game.Saves.SavePath)
            ? new DirectoryInfo(Game.Saves.SavePath).GetFiles().Where(f => f.Length > 0).OrderByDescending(f => f.LastWriteTimeUtc).Select(f => f.Name).ToList()
            : new List<string>();

        /// <summary>Registers itself when the scene loads, then waits hidden.</summary>
        private void Awake()
        {
            Me = this;
            gameObject.SetActive(false);
        }

        public void Show(bool load, Action onLoaded, Action onBack)
        {
            this.onLoaded = onLoaded;
            this.onBack = onBack;
            gameObject.SetActive(true);
            for (int i = savesList.childCount - 1; i >= 0; i--)
            {
                Destroy(savesList.GetChild(i).gameObject);
            }

            if (load)
            {
                foreach (string save in Saves)
                {
                    Button choice = Instantiate(saveChoiceTemplate, savesList);
                    choice.gameObject.SetActive(true);
                    choice.GetComponentInChildren<Text>().text = save;
                    choice.onClick.AddListener(() => Load(save));
                }
            }
            else
            {
                newSaveNamePopup.Show("savegame_title", onAccept: name =>
                {
                    Game.SaveLoadManager.SaveProgress(name);
                    Back();
                }, onCancel: Back);
            }
        }

        public void Load(string saveName)
        {
            Game.SaveLoadManager.LoadProgress(saveName);
            gameObject.SetActive(false);
            onLoaded?.Invoke();
        }

        public void Back()
        {
            gameObject.SetActive(false);
            onBack?.Invoke();
        }
    }
}
