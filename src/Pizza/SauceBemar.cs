/*
 * A pot of sauce at the decoration counter, ladled with the sauce tool. A sauce of no known
 * recipe shows a custom icon tinted with its colour.
 */
using UnityEngine;

namespace Pizza
{
    public class SauceBemar : BemarBase
    {
        [SerializeField] private PizzaSauceStats sauce;

        public PizzaSauceStats Sauce => sauce;

        private PizzaRecipeBase Recipe => Game.Services.GetService<PizzaService>().RecipesManager.GetRecipe(PizzaRecipeType.SauceRecipe, sauce.RecipeID);

        public override string DecorateNameKey => sauce.LocalizationKey;
        public override Sprite DecorateIcon => Recipe?.RecipeIcon;
        public override bool DecorateUseCustomIcon => Recipe == null;
        public override Color DecorateIconColor => sauce.GetColor();
    }
}
