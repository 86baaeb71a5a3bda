/*
 * The pizza add-on's configuration: its sauces, recipes and constants.
 */
using UnityEngine;

public class PizzaConfiguration : ScriptableObject
{
    public PizzaSauceConfiguration Sauce;
    public PizzaRecipesConfiguration Recipes;
    public PizzaConstantsConfiguration Constants;
    public Pizza.PizzaSlicedProductsConfiguration SlicedProducts = new Pizza.PizzaSlicedProductsConfiguration();
}
