/*
 * A component of a baking recipe, named by the prefix and its ID.
 */
namespace Baking
{
    public static class BakingRecipeComponent
    {
        public const string prefix = "baking_component_";
    }
}
