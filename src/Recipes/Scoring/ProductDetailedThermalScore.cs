/*
 * Holds the thermal (cooking-method) results for one product as a list keyed by GoodnesType, each
 * entry with a value and an outcome type, on top of the base score and weight. As in the taste
 * score, the first entry for a type wins and later ones are ignored. Results come in as a batch
 * through SetThermalActionsScore or are filled with Missing entries by Fail.
 */
using System.Collections.Generic;
using System.Linq;
using LanleTix;

namespace Recipes.Scoring
{
    public class ProductDetailedThermalScore : ProductDetailedScoreBase
    {
        public IReadOnlyList<ThermalsReceivedScore> Thermals => thermals;
        /// <summary>
        /// At most one entry per GoodnesType; AddThermalAction guards this.
        /// </summary>
        private List<ThermalsReceivedScore> thermals = new List<ThermalsReceivedScore> ();

        public List<GoodnesType> GetGoodnessTypes ()
        {
            var goodnessCollection = new List<GoodnesType> ();
            thermals.ForEach (thermalsReceivedScore => goodnessCollection.Add (thermalsReceivedScore.Key));
            return goodnessCollection;
        }

        public void AddThermalAction (GoodnesType type, float value, ProductScoreOutcomeType scoreType)
        {
            if (!thermals.Any (thermal => thermal.Key == type))
            {
                thermals.Add (ThermalsReceivedScore.Set (type, value, scoreType));
            }
        }

        /// <summary>
        /// Every entry goes through AddThermalAction, so if thermalActions repeats a type only its
        /// first value is kept.
        /// </summary>
        public void SetThermalActionsScore (List<ThermalsReceivedScore> thermalActions)
        {
            foreach (ThermalsReceivedScore thermalAction in thermalActions)
            {
                AddThermalAction (thermalAction.Key, thermalAction.Value, thermalAction.ScoreOutcomeType);
            }
        }

        public float GetGodnessTypeScore (GoodnesType godnessType)
        {
            foreach (ThermalsReceivedScore thermal in thermals)
            {
                if (thermal.Key == godnessType)
                {
                    return thermal.Value;
                }
            }

            // A type that was never recorded scores 0.
            return 0;
        }

        public bool HasEqualThermalAction (GoodnesType type, float value)
        {
            ThermalsReceivedScore thermalToCheck = thermals.FirstOrDefault (thermal => thermal.Key == type);
            return thermalToCheck != null && thermalToCheck.Value == value;
        }

        /// <summary>
        /// Takes the weight from thermalWeight and marks each required cooking type Missing with
        /// value 0; types already recorded keep their values.
        /// </summary>
        public override void Fail (DishComponentQualityRequirements requirements)
        {
            ScoreWeight = requirements.thermalWeight;
            foreach (GoodnessTypeValue goodnessTypeValue in requirements.cookingType)
            {
                AddThermalAction (goodnessTypeValue.goodnesType, 0f, ProductScoreOutcomeType.Missing);
            }

            base.Fail (requirements);
        }
    }
}
