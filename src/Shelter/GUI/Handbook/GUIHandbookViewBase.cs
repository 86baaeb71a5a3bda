/*
 * A page of the shelter's handbook. The handbook prepares it before opening and tells it after
 * closing, and shows it while it is the page being read. A page says whether it takes the
 * keyboard (a search field being typed in) or the pad's back button for itself.
 */
using UnityEngine;

namespace Shelter.GUI.Handbook
{
    public class GUIHandbookViewBase : MonoBehaviour
    {
        public bool IsActiveView { get; private set; }

        public virtual bool IsUsingKeyboardInput => false;

        public virtual bool IsUsingJoystickBackInput => false;

        public virtual void HandbookBeforeOpen()
        {
        }

        public virtual void HandbookAfterClose()
        {
        }

        public virtual void BecameActiveView()
        {
            IsActiveView = true;
            gameObject.SetActive(true);
        }

        public virtual void BecameInactiveView()
        {
            IsActiveView = false;
            gameObject.SetActive(false);
        }
    }
}
