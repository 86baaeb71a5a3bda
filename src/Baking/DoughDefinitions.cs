/*
 * Finds which known dough a mix of products makes.
 */
using System.Collections.Generic;
using System.Linq;

namespace Baking
{
    public static class DoughDefinitions
    {
        /// <summary>The ID of the known dough made of exactly these products; -1 for none.</summary>
        public static int EvaluateDoughWithKnownRecipes(Dictionary<int, float> ingredients)
        {
            var definition = Game.Configurations.Baking.Doughs.FirstOrDefault(x =>
                ingredients.Count > 0 && x.ProductIDs.Count == ingredients.Count && x.ProductIDs.All(ingredients.ContainsKey));
            return definition?.ID ?? -1;
        }

        public static DoughDefinition FindDoughDefinition(int id)
        {
            return Game.Configurations.Baking.Doughs.FirstOrDefault(x => x.ID == id);
        }
    }
}
