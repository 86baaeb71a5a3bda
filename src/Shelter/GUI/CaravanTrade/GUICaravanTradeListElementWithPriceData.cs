using System;
using Configuration;

namespace Shelter.GUI.CaravanTrade
{
    /// <summary>
    /// A line of the caravan trade window for a priced thing. The owner hands in its removal for a
    /// remove button, which this code does not have.
    /// </summary>
    public class GUICaravanTradeListElementWithPriceData : GUICaravanTradeListElementData
    {
        public PricesConfigurationData.PriceData PriceData { get; }

        public float HiddenPriceMultiplier { get; set; } = 1f;

        public float DiscountedPrice => PriceData.price * HiddenPriceMultiplier;

        public GUICaravanTradeListElementWithPriceData(PricesConfigurationData.PriceData priceData, ShopItemOwnership ownership,
            Action<GUICaravanTradeListElementWithPriceData> remove, int quantity) : base(ownership, quantity)
        {
            PriceData = priceData;
        }
    }
}
