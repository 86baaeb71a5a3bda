/*
 * A product in a dough, by its ID and its volume (a millilitre a gram).
 */
using System.Collections.Generic;
using System.Linq;

namespace Baking
{
    public class BakingProductStats
    {
        public int ProductID;
        public float Volume;

        public static List<BakingProductStats> GetBakingProductStats(Dictionary<int, float> ingredients)
        {
            return ingredients.Select(x => new BakingProductStats { ProductID = x.Key, Volume = x.Value }).ToList();
        }
    }
}
