/*
 * Stores the serving-temperature result for one product: the obtained and expected temperatures
 * and an outcome type.
 */
namespace Recipes.Scoring
{
    public class ProductDetailedTemperatureScore : ProductDetailedScoreBase
    {
        public float Temperature { get; private set; }
        public float ExpectedTemperature { get; private set; }

        public ProductScoreOutcomeType ScoreOutcomeType { get; private set; }

        public void SetTemperatures (float obtained, float expected, ProductScoreOutcomeType scoreType)
        {
            Temperature = obtained;
            ExpectedTemperature = expected;
            ScoreOutcomeType = scoreType;
        }

        public override void Fail (DishComponentQualityRequirements requirements)
        {
            // On failure the obtained value becomes the configured starting fluid temperature,
            // compared against goodTemperature and marked Bad.
            SetTemperatures (Constants.Me.fluidInfos.StartingFluidsTemperature, requirements.goodTemperature, ProductScoreOutcomeType.Bad);
            ScoreWeight = requirements.temperatureWeight;
            base.Fail (requirements);
        }
    }
}
