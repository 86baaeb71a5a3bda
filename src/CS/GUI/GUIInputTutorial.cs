/*
 * One on-screen control hint: what the action does, and the button's icon or, where the game has
 * no icon for it, the button's name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIInputTutorial : MonoBehaviour
    {
        [SerializeField] private Text label;
        [SerializeField] private Image icon;
        [SerializeField] private Text keyName;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetText(string buttonName, string labelLocID)
        {
            keyName.text = buttonName;
            label.text = Localization.Get(labelLocID);
        }

        public void SetIcon(Sprite sprite, bool pressed)
        {
            icon.sprite = sprite;
            icon.enabled = sprite != null;
            keyName.enabled = sprite == null;
        }

        /// <summary>Several buttons do the action: their names are listed.</summary>
        public void SetManyIcons(List<Sprite> icons, List<string> buttonNames, bool pressed)
        {
            keyName.text = string.Join(" / ", buttonNames);
            keyName.enabled = true;
        }
    }
}
