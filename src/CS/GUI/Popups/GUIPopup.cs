/*
 * Base modal popup with an accept button, a cancel button, a title and a description. Show wires
 * the caller's callbacks, decides which buttons are visible and usable, sets gamepad focus and
 * fills in the texts. Every callback is chained with Hide, so any accept or cancel closes the
 * popup. A static list registers every popup that has been initialized, so other code can ask
 * whether any popup is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Rewired;

using static Localization;

namespace CS.GUI.Popups
{
    public class GUIPopup : MonoBehaviour
    {
        /// <summary>
        /// Instances add themselves in Init and remove themselves in OnDestroy.
        /// </summary>
        public static List<GUIPopup> allPopups = new List<GUIPopup>();

        public static bool AnyPopupActive
        {
            get
            {
                // Skips entries that compare equal to null, such as destroyed Unity objects,
                // before checking whether any remaining popup is active in the hierarchy.
                return allPopups.Where(x => x != null).Any(x => x.gameObject.activeInHierarchy);
            }
        }

        [SerializeField]
        protected Text txtTitle;

        [SerializeField]
        protected Text txtDescription;

        [SerializeField]
        protected TextButton btnAccept;

        [SerializeField]
        protected TextButton btnCancel;

        protected Action onAccept;
        protected Action onCancel;

        protected bool initialized;

        protected bool canAccept;
        protected bool canCancel;

        public bool IsActive
        {
            get
            {
                // Uses activeSelf, so it can report true while an inactive parent still keeps the
                // popup off screen, unlike AnyPopupActive.
                return this.gameObject.activeSelf;
            }
        }

        protected virtual void Update()
        {
            // With a joystick the gameplay Cancel button closes the popup, otherwise UI cancel
            // does. Either one works only while cancelling is allowed.
            var isCancelPressed = Game.Input.JoystickControl ? Game.Input.Cancel.GetButtonDown(): Game.Input.UICancel.GetButtonDown();

            if (canCancel && isCancelPressed)
            {
                CancelAction();
            }
        }

        protected virtual void OnDestroy()
        {
            allPopups?.RemoveAll(x => x == this);
        }

        protected virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Show(string title = "", string description = "",
            string acceptInfo = "", string cancelInfo = "", Action onAccept = null,
            Action onCancel = null, bool canAccept = true, bool canCancel = true, bool showCancel = true, bool showAccept = true)
        {
            Init();

            Show();

            // A hidden button can never be used. For example, with showAccept false and canAccept
            // true the popup still ends up unable to accept.
            this.canAccept = showAccept ? canAccept : false;
            this.canCancel = showCancel ? canCancel : false;

            if(btnCancel != null)
            {
                btnCancel.gameObject.SetActive(showCancel);
            }

            if(btnAccept != null)
            {
                btnAccept.gameObject.SetActive(showAccept);
            }

            if (this.canAccept)
            {
                SetAcceptAction(onAccept);

                if (btnAccept != null)
                {
                    btnAccept.interactable = true;
                    // Gamepad and keyboard users get focus on the accept button. Mouse users get
                    // no forced selection.
                    if(Game.Input.CurrentControllerType != ControllerType.Mouse)
                    {
                        EventSystem.current.SetSelectedGameObject(btnAccept.gameObject);
                    }
                    
                }
            }
            else
            {
                if (btnAccept != null)
                {
                    btnAccept.interactable = false;
                }
            }

            if (this.canCancel)
            {
                SetCancelAction(onCancel);
                if (btnCancel != null)
                {
                    btnCancel.interactable = true;
                    // The cancel button is focused only when accept is unavailable, so accept
                    // keeps priority.
                    if (!this.canAccept && Game.Input.CurrentControllerType != ControllerType.Mouse)
                    {
                        EventSystem.current.SetSelectedGameObject(btnCancel.gameObject);
                    }

                }
            }
            else
            {
                if (btnCancel != null)
                {
                    btnCancel.interactable = false;
                }
            }

            // Text is written only into fields that are active in the hierarchy. AutoLocalizedText
            // fields get the raw string, while plain Text fields get the result of
            // Localization.Get.
            if (txtTitle != null && txtTitle.gameObject.activeInHierarchy)
            {
                if(txtTitle is AutoLocalizedText)
                {
                    ((AutoLocalizedText)txtTitle).text = title;
                }
                else
                {
                    txtTitle.text = Get(title);
                }
            }

            if (txtDescription != null && txtDescription.gameObject.activeInHierarchy)
            {
                if (txtDescription is AutoLocalizedText)
                {
                    ((AutoLocalizedText)txtDescription).text = description;
                }
                else
                {
                    txtDescription.text = Get(description);
                }
            }

            if (btnAccept != null)
            {
                // An empty or null label falls back to the localized "button_ok" text, and the
                // cancel label below falls back to "button_cancel" the same way.
                btnAccept.SetText((String.IsNullOrEmpty(acceptInfo)) ? Get("button_ok") : acceptInfo);
            }

            if (btnCancel != null)
            {
                btnCancel.SetText((String.IsNullOrEmpty(cancelInfo)) ? Get("button_cancel") : cancelInfo);
            }
        }

        public virtual void Hide()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// The initialized flag keeps repeated Show calls from attaching the button listeners
        /// again. ReInit clears the flag to force this setup to run again.
        /// </summary>
        protected virtual void Init()
        {
            if(initialized)
            {
                return;
            }

            initialized = true;

            // ReInit runs this again: each button keeps a single listener.
            if (btnAccept != null)
            {
                btnAccept.onClick.RemoveListener(AcceptAction);
                btnAccept.onClick.AddListener(AcceptAction);
            }

            if (btnCancel != null)
            {
                btnCancel.onClick.RemoveListener(CancelAction);
                btnCancel.onClick.AddListener(CancelAction);
            }

            if (!allPopups.Contains(this))
            {
                allPopups.Add(this);
            }
        }

        protected void ReInit()
        {
            initialized = false;
            Init();
        }

        protected void SetAcceptAction(Action action)
        {
            onAccept = action;
            // Hide is added after the caller's action, so the popup closes once the callback has
            // run. A null action leaves Hide as the only handler.
            onAccept += new Action(this.Hide);
        }

        protected void SetCancelAction(Action action)
        {
            onCancel = action;
            onCancel += new Action(this.Hide);
        }

        protected virtual void AcceptAction()
        {
            if (onAccept != null)
            {
                onAccept();
            }
        }

        protected virtual void CancelAction()
        {
            if (onCancel != null)
            {
                onCancel();
            }
        }
    }
}
