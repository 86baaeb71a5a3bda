/*
 * The baking recipes' view of a dough: the recipe component it stands for.
 */
namespace Baking
{
    public static class Recipes
    {
        /// <summary>-1 when the dough is unknown.</summary>
        public static int GetDoughComponent(int doughId)
        {
            return DoughDefinitions.FindDoughDefinition(doughId)?.RecipeComponent ?? -1;
        }
    }
}
