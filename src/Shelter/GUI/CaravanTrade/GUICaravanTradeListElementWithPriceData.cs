using System;
using Configuration;

namespace Shelter.GUI.CaravanTrade
{
    /// <summary>
    /// A line of the caravan trade window for a priced thing; its remove button hands it to the
    /// owner's removal.
    /// </summary>
    public class GUICaravanTradeListElementWithPriceData : GUICaravanTradeListElementData
    {
        private readonly Action<GUICaravanTradeListElementWithPriceData> remove;

        public PricesConfigurationData.PriceData PriceData { get; }

        public float HiddenPriceMultiplier { get; set; } = 1f;

        public float DiscountedPrice => PriceData.price * HiddenPriceMultiplier;

        public GUICaravanTradeListElementWithPriceData(PricesConfigurationData.PriceData priceData, ShopItemOwnership ownership,
            Action<GUICaravanTradeListElementWithPriceData> remove, int quantity) : base(ownership, quantity)
        {
            PriceData = priceData;
            this.remove = remove;
        }

        /// <summary>The row's remove button.</summary>
        public void Remove()
        {
            remove?.Invoke(this);
        }
    }
}
