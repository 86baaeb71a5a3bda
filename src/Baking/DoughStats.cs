/*
 * The hashtags a dough gives: each product's configured hashtags, weighted by its volume.
 */
using System.Collections.Generic;

namespace Baking
{
    /// <summary>
    /// Weights each product's configured hashtag intensities by its volume and sums them per
    /// hashtag; an empty product list gives an empty dictionary.
    /// </summary>
    public static class DoughStats
    {
        public static Dictionary<string, float> CalculateHashtags(List<BakingProductStats> products)
        {
            var hashtags = new Dictionary<string, float>();
            foreach (var product in products)
            {
                foreach (var hashtag in Game.Configurations.Baking.HashtagsConfiguration.GetProductHashtags(product.ProductID))
                {
                    // A hashtag not yet seen leaves intensity at zero, so 200 ml with fluffy 0.5
                    // and then 50 ml with fluffy 2 make 100 + 100 = 200.
                    hashtags.TryGetValue(hashtag.Key, out float intensity);
                    hashtags[hashtag.Key] = intensity + hashtag.Value * product.Volume;
                }
            }

            return hashtags;
        }
    }
}
