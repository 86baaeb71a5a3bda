/*
 * Comparers for List.Sort over recipe tiles. Each one sends null or locked tiles after unlocked
 * ones, then orders unlocked tiles by radiation or by the cached lowercase translated name, in
 * either direction.
 */
namespace Shelter.GUI.Handbook
{
    public static class GUIHandbookRecipesGridSort
    {
        public static int RadiationHighestToLowestSort(GUIHandbookRecipesGridElement first, GUIHandbookRecipesGridElement second)
        {
            // Returning 1 when only the first tile is null or locked, -1 when only the second is,
            // and 0 when both are keeps locked tiles after unlocked ones whatever the sort type.
            if (first == null || !first.IsUnlocked)
            {
                return (second == null || !second.IsUnlocked) ? 0 : 1;
            }
            if (second == null || !second.IsUnlocked)
            {
                return -1;
            }

            // Swapping the operands reverses the order. With radiation 5 and 2, 2.CompareTo(5) is
            // negative, so the 5 comes first.
            return second.RecipeRadiation.CompareTo(first.RecipeRadiation);
        }

        public static int RadiationLowestToHighestSort(GUIHandbookRecipesGridElement first, GUIHandbookRecipesGridElement second)
        {
            if (first == null || !first.IsUnlocked)
            {
                return (second == null || !second.IsUnlocked) ? 0 : 1;
            }
            if (second == null || !second.IsUnlocked)
            {
                return -1;
            }

            return first.RecipeRadiation.CompareTo(second.RecipeRadiation);
        }

        public static int NameAscendingSort(GUIHandbookRecipesGridElement first, GUIHandbookRecipesGridElement second)
        {
            if (first == null || !first.IsUnlocked)
            {
                return (second == null || !second.IsUnlocked) ? 0 : 1;
            }
            if (second == null || !second.IsUnlocked)
            {
                return -1;
            }

            // string.CompareTo compares with the current culture; both names are already
            // lowercase.
            return first.TranslatedName.CompareTo(second.TranslatedName);
        }

        public static int NameDescendingSort(GUIHandbookRecipesGridElement first, GUIHandbookRecipesGridElement second)
        {
            if (first == null || !first.IsUnlocked)
            {
                return (second == null || !second.IsUnlocked) ? 0 : 1;
            }
            if (second == null || !second.IsUnlocked)
            {
                return -1;
            }

            return second.TranslatedName.CompareTo(first.TranslatedName);
        }
    }
}
