/*
 * The player's phone: its apps lie under it, each with its views, and an element of an app may be
 * pinned beside the kitchen. It can be put away and taken out, opened on an app's view, and it
 * runs the notification panel where its apps report.
 */
using UnityEngine;

namespace Baking.GUI.PhoneUI
{
    public class PhoneController : WIUtils.Singleton<PhoneController>
    {
        [SerializeField] private GameObject phoneView;
        [SerializeField] private NotificationPanel notificationPanel;

        public GameObject PinnedElement { get; private set; }

        public IPhoneNotificationPanel NotificationPanel => notificationPanel;

        public TView GetView<TApp, TView>() where TApp : Component where TView : MobileAppView
        {
            var app = GetComponentInChildren<TApp>(true);
            return app != null ? app.GetComponentInChildren<TView>(true) : null;
        }

        public TView GetView<TView>() where TView : MobileAppView
        {
            return GetComponentInChildren<TView>(true);
        }

        public void ToggleVisible(bool visible)
        {
            phoneView.SetActive(visible);
        }

        public void ForceShowPhone()
        {
            ToggleVisible(true);
        }

        /// <summary>Shows the app with only the given view of it open; the other apps close.</summary>
        public void ForceOpenApp<TApp, TView>() where TApp : Component where TView : MobileAppView
        {
            var app = GetComponentInChildren<TApp>(true);
            foreach (Transform other in app.transform.parent)
            {
                other.gameObject.SetActive(other == app.transform);
            }

            foreach (MobileAppView view in app.GetComponentsInChildren<MobileAppView>(true))
            {
                view.gameObject.SetActive(view is TView);
            }
        }

        /// <summary>A phone without a notification panel (the pizza kitchen's) has none to run.</summary>
        private void Update()
        {
            if (notificationPanel != null)
            {
                notificationPanel.UpdatePanel(Time.deltaTime);
            }
        }
    }
}
