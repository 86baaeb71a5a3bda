/*
 * A popup that can be switched off for good, after which it resolves itself instead of appearing.
 * Whether it shows depends on an int PlayerPrefs key (showPopupPrefID), and the key with "_action"
 * appended stores the last choice as "accept" or "cancel". When the dismiss toggle is on at Hide,
 * later Show calls run the configured automatic action at once and close again. The popup also
 * restores the UI selection that was active before it opened.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LanleTix;

namespace CS.GUI.Popups
{
    public class GUIDismissablePopup : GUIPopup
    {
        public enum AutomaticAction { Last, Accept, Cancel}

        [SerializeField]
        protected Toggle dismissToggle;

        /// <summary>
        /// Key prefix used until Show(prefID) replaces it. For example, prefID "X" uses "X" for
        /// visibility and "X_action" for the last choice.
        /// </summary>
        [SerializeField]
        protected string showPopupPrefID = "GUIPopup_";
        string lastActionPrefID;

        [SerializeField]
        AutomaticAction autoAction;

        GameObject lastUISelectedObject;

        private Action LastAction { get; set; }

        /// <summary>
        /// A missing key counts as 1, so the popup shows until it has been dismissed and 0 has been
        /// written.
        /// </summary>
        private bool CanShow
        {
            get
            {
                return PlayerPrefs.GetInt(showPopupPrefID, 1) == 1;
            }
        }

        protected override void Init()
        {
            if(initialized)
            {
                return;
            }

            base.Init();

            // Derived from the current show key, so it must be computed again whenever
            // showPopupPrefID changes, which ReInit does.
            lastActionPrefID = showPopupPrefID + "_action";
            // The stored last choice is turned back into an action only for a dismissed popup,
            // because only then can Last be invoked without the player.
            if (!CanShow)
            {
                if(PlayerPrefs.GetString(lastActionPrefID, string.Empty) == "cancel")
                {
                    LastAction = new Action(CancelAction);
                }

                if (PlayerPrefs.GetString(lastActionPrefID, string.Empty) == "accept")
                {
                    LastAction = new Action(AcceptAction);
                }
            }
        }

        public override void Show(string title = "", string description = "", string acceptInfo = "", string cancelInfo = "", Action onAccept = null, Action onCancel = null, bool canAccept = true, bool canCancel = true, bool showCancel = true, bool showAccept = true)
        {
            // Both show flags are passed as true, so the accept and cancel buttons always appear
            // whatever the caller asked for.
            base.Show(title, description, acceptInfo, cancelInfo, onAccept, onCancel, canAccept, canCancel, true, true);

            PrepareToggle();

            // Remembered so Hide can return focus to it, and focus then moves to the dismiss
            // toggle.
            lastUISelectedObject = EventSystem.current.currentSelectedGameObject;

            EventSystem.current.SetSelectedGameObject(dismissToggle.gameObject);
            
            // In the dismissed state the popup is shown, resolved right away by the chosen
            // automatic action, and then hidden.
            if(!CanShow)
            {
                switch (autoAction)
                {
                    case AutomaticAction.Last: LastAction.Invoke(); break;
                    case AutomaticAction.Accept: AcceptAction(); break;
                    case AutomaticAction.Cancel: CancelAction(); break;
                }

                Hide();
            }
        }

        public void Show(string prefID, string title = "", string description = "", string acceptInfo = "", string cancelInfo = "", Action onAccept = null, Action onCancel = null, bool canAccept = true, bool canCancel = true, bool showCancel = true, bool showAccept = true)
        {
            // Switching the key and re-running Init lets one popup instance serve several
            // independently dismissable prompts.
            showPopupPrefID = prefID;

            ReInit();

            Show(title, description, acceptInfo, cancelInfo, onAccept, onCancel, canAccept, canCancel, showCancel, showAccept);
        }

        protected override void AcceptAction()
        {
            base.AcceptAction();
            // Records the choice both in memory and in PlayerPrefs, so the Last setting can replay
            // it in a later session.
            LastAction = new Action(AcceptAction);
            PlayerPrefs.SetString(lastActionPrefID, "accept");
        }

        protected override void CancelAction()
        {
            base.CancelAction();
            LastAction = new Action(CancelAction);
            PlayerPrefs.SetString(lastActionPrefID, "cancel");
        }

        public override void Hide()
        {
            base.Hide();

            // The toggle is checked on every close, including accept and cancel, so ticking it and
            // then choosing either button turns the popup off.
            if(dismissToggle.isOn)
            {
                PlayerPrefs.SetInt(showPopupPrefID, 0);
            }

            EventSystem.current.SetSelectedGameObject(lastUISelectedObject);
        }

        /// <summary>
        /// Resets the toggle on each Show so that a previous tick does not carry over.
        /// </summary>
        void PrepareToggle()
        {
            dismissToggle.isOn = false;
        }
    }
}
