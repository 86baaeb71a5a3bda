namespace Recipes.Scoring
{
    /// <summary>
    /// One part of a product's score: the points it got out of the weight it carries. A failed
    /// part gets no points.
    /// </summary>
    public abstract class ProductDetailedScoreBase
    {
        public float Score { get; protected set; }
        public float ScoreWeight { get; protected set; }

        public void SetScore (float score, float weight)
        {
            Score = score;
            ScoreWeight = weight;
        }

        public virtual void Fail (DishComponentQualityRequirements requirements)
        {
            Score = 0;
        }
    }
}
