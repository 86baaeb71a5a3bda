/*
 * What a bain-marie holds now, as its hover reads it: a product by ID or a sauce, with its weight
 * and capacity in grams.
 */
namespace Pizza
{
    public class BemarContains
    {
        private readonly BemarBase bemar;

        public BemarContains(BemarBase bemar)
        {
            this.bemar = bemar;
        }

        /// <summary>The sauce of a sauce pot; null for a product.</summary>
        public PizzaSauceStats PizzaSauceStats => (bemar as SauceBemar)?.Sauce;

        public bool IsEmpty => bemar.IsEmpty;
        public float CurrentGramsWeight => bemar.Amount;
        public float CurrentContainsMaximumGramsWeight => bemar.Capacity;
        public int CurrentContainsID => bemar.DecorationProductId;
        public int CurrentContainsIDToCreate => bemar.DecorationProductId;
    }
}
