/*
 * The settings window: its pages, and the popup that asks before settings are reset.
 */
using System;
using CS.GUI.Popups;
using UnityEngine;

namespace CS.GUI.Settings
{
    public class GUISettings : MonoBehaviour
    {
        public GUIDismissablePopup ResetSettingsPopup;

        private Action onBack;

        public void Show(Action onBack)
        {
            this.onBack = onBack;
            gameObject.SetActive(true);
        }

        /// <summary>Saves every page and goes back to where the window was opened from.</summary>
        public void Back()
        {
            foreach (GUISettingsContent page in GetComponentsInChildren<GUISettingsContent>())
            {
                page.Save();
            }

            gameObject.SetActive(false);
            onBack?.Invoke();
        }
    }
}
