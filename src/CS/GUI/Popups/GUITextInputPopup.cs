/*
 * A popup with a text field whose accept callback receives the text typed by the player.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using static Localization;

namespace CS.GUI.Popups
{
    public class GUITextInputPopup : GUIPopup
    {
        [SerializeField]
        protected InputField InputFieldObj;

        public void Show(string title = "", string description = "",
            string acceptInfo = "", string cancelInfo = "", Action<string> onAccept = null,
            Action onCancel = null, bool canAccept = true, bool canCancel = true)
        {
            // The field text is read when accept fires, not when Show is called, so the callback
            // receives what the player typed. Both buttons are always shown.
            base.Show(title, description, acceptInfo, cancelInfo, () => onAccept?.Invoke(InputFieldObj.text), 
                onCancel, canAccept, canCancel, true, true);
        }
    }
}
