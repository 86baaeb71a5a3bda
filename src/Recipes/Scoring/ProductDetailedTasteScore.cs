/*
 * Holds the taste results for one product: a list of entries keyed by product ID, each with a
 * value and an outcome type, alongside the score and weight from the base class. Entries are only
 * ever appended, and an add is dropped when its key is already present, so the first value
 * recorded for a product ID wins. Lookups search that list by key. Fail fills the list with
 * Missing entries for every required taste before passing control to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using LanleTix;

namespace Recipes.Scoring
{
    public class ProductDetailedTasteScore : ProductDetailedScoreBase
    {
        public IReadOnlyList<TasteTakenToExpected> Tastes => tastes;
        /// <summary>
        /// Backing list for Tastes; AddTasteTakenScore keeps it to at most one entry per key.
        /// </summary>
        private List<TasteTakenToExpected> tastes = new List<TasteTakenToExpected>();

        public void AddTasteScore (float score, float weight)
        {
            Score = score;
            ScoreWeight = weight;
        }

        public void AddTasteTakenScore (int key, float score, ProductScoreOutcomeType outcomeType)
        {
            if (!tastes.Any (taste => taste.Key == key))
            {
                tastes.Add (TasteTakenToExpected.Set (key, score, outcomeType));
            }
        }

        public bool HasEqualTaste (int productId, float tasteValue)
        {
            TasteTakenToExpected tasteToCheck = tastes.FirstOrDefault (taste => taste.Key == productId);
            // Uses exact float equality, and an absent key gives false.
            return tasteToCheck != null && tasteToCheck.Value == tasteValue;
        }

        public List<int> GetTakenFlavourIDCollection ()
        {
            var takenFlavourIDCollection = new List<int> ();
            tastes.ForEach (tasteTakenToExpected => takenFlavourIDCollection.Add (tasteTakenToExpected.Key));
            return takenFlavourIDCollection;
        }

        public bool TryGetTasteValue (int productID, out float tasteValue)
        {
            tasteValue = default;
            foreach (TasteTakenToExpected taste in tastes)
            {
                if (taste.Key == productID)
                {
                    tasteValue = taste.Value;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An absent key returns 0, which looks the same as a stored 0; TryGetTasteValue tells the
        /// two apart.
        /// </summary>
        public float GetTasteValue (int productID)
        {
            foreach (TasteTakenToExpected taste in tastes)
            {
                if (taste.Key == productID)
                {
                    return taste.Value;
                }
            }

            return 0;
        }

        /// <summary>
        /// Required tastes that already have an entry keep their value, because AddTasteTakenScore
        /// ignores duplicate keys.
        /// </summary>
        public override void Fail (DishComponentQualityRequirements requirement)
        {
            ScoreWeight = requirement.tasteWeight;
            foreach (DishComponentTasteDescription taste in requirement.tasteRequirements)
            {
                AddTasteTakenScore (taste.productID, 0f, ProductScoreOutcomeType.Missing);
            }

            base.Fail (requirement);
        }

        public ProductDetailedTasteScore Max (float weight = 1)
        {
            Score = 1;
            ScoreWeight = weight;
            return this;
        }
    }
}
