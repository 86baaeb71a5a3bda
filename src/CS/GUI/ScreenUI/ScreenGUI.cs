/*
 * The kitchen's wall screen; its open view is redrawn when the kitchen comes back into view.
 */
using System;

namespace CS.GUI.ScreenUI
{
    public class ScreenGUI : Singleton<ScreenGUI>
    {
        public event Action Refreshed;

        public void RefreshOpened()
        {
            Refreshed?.Invoke();
        }
    }
}
