/*
 * The kitchen's wall screen; its open view is redrawn when the kitchen comes back into view.
 */
using System;

namespace CS.GUI.ScreenUI
{
    public class ScreenGUI : Singleton<ScreenGUI>
    {
        /// <summary>Whether the player is using the screen, which holds the kitchen's input.</summary>
        public bool IsActive;

        public event Action Refreshed;

        public void RefreshOpened()
        {
            Refreshed?.Invoke();
        }
    }
}
