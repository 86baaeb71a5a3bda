/*
 * The pizza kitchen's game service: besides the clock and products, it holds the decoration
 * product factory and the player's recipes.
 */
using Pizza.Decoration;
using UnityEngine;

namespace Pizza
{
    public class PizzaService : GameService
    {
        [SerializeField] private PizzaDecorationProductFactoryBase decorationProductFactory;
        [SerializeField] private PizzaRecipesManager recipesManager = new PizzaRecipesManager();

        public PizzaDecorationProductFactoryBase DecorationProductFactory => decorationProductFactory;
        public PizzaRecipesManager RecipesManager => recipesManager;
    }
}
