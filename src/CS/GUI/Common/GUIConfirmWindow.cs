/*
 * A plain game window that opens, waits for the player's confirmation and reports it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.Common
{
    public class GUIConfirmWindow : MonoBehaviour
    {
        [SerializeField] protected Button confirmButton;

        public bool Accepted { get; private set; }

        protected virtual void Awake()
        {
            confirmButton.onClick.AddListener(Confirm);
        }

        protected void Open()
        {
            Accepted = false;
            gameObject.SetActive(true);
        }

        public void Confirm()
        {
            Accepted = true;
            gameObject.SetActive(false);
        }
    }
}
