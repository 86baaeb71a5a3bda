/*
 * Collects one product's four score parts (taste, thermal, technical and temperature) under its
 * product ID and quantity, and defines the two key/value pair types that the taste and thermal
 * parts store. The parts stay null until the setters assign results computed elsewhere or FailAll
 * builds fresh failed parts from the component requirements.
 */
using LanleTix;

namespace Recipes.Scoring
{
    public class ProductDetailedScore
    {
        public ProductDetailedScore (int productID, float quantity)
        {
            ProductID = productID;
            ProductQuantity = quantity;
        }

        public int ProductID { get; private set; }
        public float ProductQuantity { get; private set; }
        public ProductDetailedTasteScore TasteDetails { get; private set; }
        public ProductDetailedThermalScore ThermalDetails { get; private set; }
        public ProductDetailedTechnicalScore TechnicalDetails { get; private set; }
        public ProductDetailedTemperatureScore TemperatureDetails { get; private set; }

        /// <summary>
        /// Replaces all four parts with new instances and fails each against the same requirements,
        /// so earlier results are discarded.
        /// </summary>
        public void FailAll (DishComponentQualityRequirements componentRequirement)
        {
            TasteDetails = new ProductDetailedTasteScore ();
            TasteDetails.Fail (componentRequirement);

            ThermalDetails = new ProductDetailedThermalScore ();
            ThermalDetails.Fail (componentRequirement);

            TechnicalDetails = new ProductDetailedTechnicalScore ();
            TechnicalDetails.Fail (componentRequirement);

            TemperatureDetails = new ProductDetailedTemperatureScore ();
            TemperatureDetails.Fail (componentRequirement);
        }

        /// <summary>
        /// The setters store the given reference as it is, without copying or checking it.
        /// </summary>
        public void SetTasteInfo (ProductDetailedTasteScore tasteData)
        {
            TasteDetails = tasteData;
        }

        public void SetThermalInfo (ProductDetailedThermalScore thermalData)
        {
            ThermalDetails = thermalData;
        }

        public void SetTechnicalnfo (ProductDetailedTechnicalScore technicalData)
        {
            TechnicalDetails = technicalData;
        }

        public void SetTemperatureInfo (ProductDetailedTemperatureScore temperatureData)
        {
            TemperatureDetails = temperatureData;
        }
    }

    /// <summary>
    /// Key is the product ID and value the recorded taste value, such as a taken-to-target ratio, 0
    /// for Missing or -1 for Unwanted. The outcome type can only be set through Set, which defaults
    /// to Perfect.
    /// </summary>
    public class TasteTakenToExpected : SerializablePair<int, float>
    {
        public ProductScoreOutcomeType ScoreOutcomeType { get; private set; }

        public static TasteTakenToExpected Set (int productID, float scoreValue, ProductScoreOutcomeType type = ProductScoreOutcomeType.Perfect) => new TasteTakenToExpected { key = productID, value = scoreValue, ScoreOutcomeType = type };
    }

    /// <summary>
    /// Key is the goodness type and value its score. As with tastes, Set defaults the outcome to
    /// Perfect.
    /// </summary>
    public class ThermalsReceivedScore : SerializablePair<GoodnesType, float>
    {
        public ProductScoreOutcomeType ScoreOutcomeType { get; private set; }

        public static ThermalsReceivedScore Set (GoodnesType goodnesType, float value, ProductScoreOutcomeType scoreType = ProductScoreOutcomeType.Perfect) => new ThermalsReceivedScore { key = goodnesType, value = value, ScoreOutcomeType = scoreType };
    }
}
