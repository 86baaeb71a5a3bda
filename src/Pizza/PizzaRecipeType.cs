/*
 * What a pizza add-on recipe makes: a pizza or a sauce.
 */
namespace Pizza
{
    public enum PizzaRecipeType
    {
        PizzaRecipe,
        SauceRecipe,
    }
}
