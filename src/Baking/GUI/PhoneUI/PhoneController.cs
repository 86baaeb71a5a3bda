/*
 * The player's phone: its apps lie under it, each with its views, and an element of an app may be
 * pinned beside the kitchen.
 */
using UnityEngine;

namespace Baking.GUI.PhoneUI
{
    public class PhoneController : WIUtils.Singleton<PhoneController>
    {
        public GameObject PinnedElement { get; private set; }

        public TView GetView<TApp, TView>() where TApp : Component where TView : MobileAppView
        {
            var app = GetComponentInChildren<TApp>(true);
            return app != null ? app.GetComponentInChildren<TView>(true) : null;
        }
    }
}
