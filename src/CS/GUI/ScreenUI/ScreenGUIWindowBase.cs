/*
 * A window of the kitchen's wall screen or tablet: shown and hidden by the screen's controls, and
 * closed only when it allows it.
 */
using UnityEngine;

namespace CS.GUI.ScreenUI
{
    public class ScreenGUIWindowBase : MonoBehaviour
    {
        public virtual bool CanHide => true;

        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>The screen's close control: hides the window unless it holds itself open.</summary>
        public void Close()
        {
            if (CanHide)
            {
                Hide();
            }
        }
    }
}
