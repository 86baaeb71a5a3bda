/*
 * How radioactive the shelter's food is: a product's radioactivity comes from the shelter's
 * configuration, and a recipe's is the sum over the products it needs.
 */
using System.Linq;
namespace Shelter
{
    public static class RadiationCalculator
    {
        public static int GetProductRadioactivity(int productId)
        {
            ShelterConfiguration.ProductRadioactivity entry = Game.Configurations.Shelter?.ProductsRadioactivity.Find(p => p.productId == productId);
            return entry?.radioactivity ?? 0;
        }

        /// <summary>A container's radiation: once for each product it holds, in pieces or as fluid.</summary>
        public static int Calculate(Container container)
        {
            return container.parts.Select(p => p.stats.productID)
                .Concat(container.virtualProductPartStats.Select(s => s.productID))
                .Distinct().Sum(GetProductRadioactivity);
        }

        public static int Calculate(Recipe recipe)
        {
            int radiation = 0;
            foreach (int productId in recipe.GetRecipeNeededProducts())
            {
                radiation += GetProductRadioactivity(productId);
            }

            return radiation;
        }
    }
}
