/*
 * Stores the cut-size result for one product: the expected cut, the grams actually achieved, the
 * outcome type and the component's target quantity, with Fail filling in a Missing result.
 */
namespace Recipes.Scoring
{
    public class ProductDetailedTechnicalScore : ProductDetailedScoreBase
    {
        public float ExpectedAmountOfProductTypeInComponent { get; private set; }
        public float ExpectedCut { get; private set; }
        public float CutInGrams { get; private set; }
        public ProductScoreOutcomeType ScoreOutcomeType { get; private set; }

        public void SetData (float expected, float achieved, ProductScoreOutcomeType scoreType, float expectedInComponent)
        {
            ExpectedCut = expected;
            CutInGrams = achieved;
            ScoreOutcomeType = scoreType;
            ExpectedAmountOfProductTypeInComponent = expectedInComponent;
        }

        public override void Fail (DishComponentQualityRequirements requirements)
        {
            // Records -1 as the achieved grams next to the requirement's perfect cut and target
            // quantity.
            SetData (requirements.CutPartPerfectQuantity, -1, ProductScoreOutcomeType.Missing, requirements.targetQuantity);
            ScoreWeight = requirements.technicalWeight;
            base.Fail (requirements);
        }
    }
}
