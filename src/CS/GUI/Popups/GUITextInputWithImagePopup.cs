/*
 * A text-input popup that also shows an image and a live character counter. It prefills the input
 * field when it opens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using static Localization;

namespace CS.GUI.Popups
{
    public class GUITextInputWithImagePopup : GUITextInputPopup
    {
        [SerializeField]
        Image image;

        [SerializeField]
        Text counter;

        public void Show(Sprite sprite, string title = "", string description = "",
            string acceptInfo = "", string cancelInfo = "", Action<string> onAccept = null,
            Action onCancel = null, bool canAccept = true, bool canCancel = true, string InputDefaultText = "")
        {
            // Wraps the string callback so it reads the input field's text at the moment accept is
            // pressed.
            base.Show(title, description, acceptInfo, cancelInfo, () => onAccept?.Invoke(InputFieldObj.text),
                onCancel, canAccept, canCancel, true, true);

            // Written after base.Show, so the field starts with the given default text each time
            // the popup opens.
            InputFieldObj.text = InputDefaultText;
            image.sprite = sprite;
        }

        protected override void Update()
        {
            base.Update();
            // Recomputed every frame while the popup is active, showing the current text length
            // over a fixed 280, for example "12/280".
            counter.text = InputFieldObj.text.Length.ToString() + "/" + 280;
        }
    }
}
