using System;

namespace Shelter.GUI.CaravanTrade
{
    /// <summary>
    /// A tab of the caravan trade window (the shop, the cart).
    /// </summary>
    public class GUICaravanTradeWindowTab : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Works out how many of the line to move: one when there is no popup or only one to move,
        /// else the popup asks, up to the line's count (or up to max, -1 for no limit, when not
        /// limited to it).
        /// </summary>
        public static void DetermineCount(GUICaravanTradeQuantityPopup popup, GUICaravanTradeListElementData element, int max,
            string titleKey, Action<int> onCount, bool limitToQuantity)
        {
            int limit = limitToQuantity ? element.Quantity : max < 0 ? int.MaxValue : max;
            if (popup == null || limit <= 1)
            {
                onCount(1);
                return;
            }

            popup.Show(limit, titleKey, onCount);
        }
    }
}
