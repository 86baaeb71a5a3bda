using Configuration;

namespace Parcel
{
    /// <summary>
    /// One line of a parcel: what is delivered and how many.
    /// </summary>
    public class ParcelElementData
    {
        public PricesConfigurationData.PriceData PriceData { get; }
        public int Quantity { get; }

        public ParcelElementData(PricesConfigurationData.PriceData priceData, int quantity)
        {
            PriceData = priceData;
            Quantity = quantity;
        }
    }
}
