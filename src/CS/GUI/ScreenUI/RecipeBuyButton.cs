/*
 * The recipe buy button under the name the recipe details wrapper gives it.
 */
namespace CS.GUI.ScreenUI
{
    public class RecipeBuyButton : BuyRecipeButton
    {
    }
}
