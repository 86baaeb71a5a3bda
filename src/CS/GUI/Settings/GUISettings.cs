/*
 * The settings window: its pages, and the popup that asks before settings are reset.
 */
using CS.GUI.Popups;
using UnityEngine;

namespace CS.GUI.Settings
{
    public class GUISettings : MonoBehaviour
    {
        public GUIDismissablePopup ResetSettingsPopup;
    }
}
