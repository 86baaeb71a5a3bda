/*
 * Shows a modal title and description with accept and cancel buttons, and runs the callback for
 * whichever button is pressed. The buttons are wired once in Awake, and each Show call replaces
 * the stored callbacks, so only the latest pair can fire. Either button runs its callback and then
 * deactivates the popup.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
 
namespace Pizza
{
    [AddComponentMenu("UI Pizza Purchase Popup")]
    public class RecipePurchasePopup : MonoBehaviour
    {
        #region Serialize Fields
        [SerializeField]
        protected TextMeshProUGUI txtTitle;
 
        [SerializeField]
        protected TextMeshProUGUI txtDescription;
 
        [SerializeField]
        protected Button btnAccept;
 
        [SerializeField]
        protected Button btnCancel;
        #endregion
 
        #region Attributes
        protected Action onAccept;
        protected Action onCancel;
        #endregion
 
        #region Unity Event Method
        private void Awake()
        {
            // The null-conditional lets a popup built without one of the buttons still wire the
            // other.
            btnAccept?.onClick.AddListener(AcceptAction);
            btnCancel?.onClick.AddListener(CancelAction);
        }
        #endregion
        #region Public Method
        public virtual void Show(string title = "", string description = "", Action onAccept = null, Action onCancel = null)
        {
            gameObject.SetActive(true);
            // Null callbacks are allowed; the matching button then only hides the popup.
            this.onAccept = onAccept;
            this.onCancel = onCancel;
            txtTitle.text = title;
            txtDescription.text = description;
            // With a gamepad or keyboard, nothing would be focused for navigation, so the accept
            // button is preselected; mouse users get no preselection.
            if (Game.Input.CurrentControllerType != Rewired.ControllerType.Mouse)
            {
                EventSystem.current.SetSelectedGameObject(btnAccept.gameObject);
            }
        }
 
        public void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion
 
        #region Virtual Method
        protected virtual void AcceptAction()
        {
            // The callback runs before Hide, so it still sees the popup active and may call Show
            // again; the Hide that follows would then close the new popup.
            onAccept?.Invoke();
            Hide();
        }
 
        protected virtual void CancelAction()
        {
            onCancel?.Invoke();
            Hide();
        }
        #endregion
    }
}
