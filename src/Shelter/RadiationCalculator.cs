/*
 * How radioactive the shelter's food is: a product's radioactivity comes from the shelter's
 * configuration, and a recipe's is the sum over the products it needs.
 */
namespace Shelter
{
    public static class RadiationCalculator
    {
        public static int GetProductRadioactivity(int productId)
        {
            ShelterConfiguration.ProductRadioactivity entry = Game.Configurations.Shelter?.ProductsRadioactivity.Find(p => p.productId == productId);
            return entry?.radioactivity ?? 0;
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
