using System;

namespace Shelter.GUI.CaravanTrade
{
    /// <summary>
    /// One line of the caravan trade window: how many, and where it stands. Its row redraws when
    /// told to.
    /// </summary>
    public class GUICaravanTradeListElementData
    {
        public event Action Updated;

        public ShopItemOwnership Ownership { get; }

        /// <summary>The count chosen in the window, before anything is delivered.</summary>
        public int VirtualQuantity { get; set; }

        public int Quantity => VirtualQuantity;

        public GUICaravanTradeListElementData(ShopItemOwnership ownership, int quantity)
        {
            Ownership = ownership;
            VirtualQuantity = quantity;
        }

        public void TriggerUpdate()
        {
            Updated?.Invoke();
        }
    }
}
