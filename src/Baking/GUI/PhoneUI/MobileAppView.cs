/*
 * One view of a phone app. It is set up once when it wakes and told each time it is shown.
 */
using UnityEngine;

namespace Baking.GUI.PhoneUI
{
    public abstract class MobileAppView : MonoBehaviour
    {
        public bool Active => gameObject.activeInHierarchy;

        protected virtual void Awake()
        {
            InitView();
        }

        protected virtual void OnEnable()
        {
            OnShowView();
        }

        protected virtual void InitView()
        {
        }

        protected virtual void OnShowView()
        {
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }
    }
}
