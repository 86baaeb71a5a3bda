/*
 * Comparison functions passed to List.Sort for the tutorial grid's sort types.
 */
namespace Shelter.GUI.Handbook
{
    public static class GUIHandbookTutorialsGridSort
    {
        public static int DateNewestSort(GUIHandbookTutorialsGridElement first, GUIHandbookTutorialsGridElement second)
        {
            return 0;
        }

        public static int DateOldestSort(GUIHandbookTutorialsGridElement first, GUIHandbookTutorialsGridElement second)
        {
            return 0;
        }

        public static int NameAscendingSort(GUIHandbookTutorialsGridElement first, GUIHandbookTutorialsGridElement second)
        {
            // Compares the lowercased TranslatedName values with string.CompareTo, which is
            // culture-sensitive.
            return first.TranslatedName.CompareTo(second.TranslatedName);
        }

        public static int NameDescendingSort(GUIHandbookTutorialsGridElement first, GUIHandbookTutorialsGridElement second)
        {
            // The same comparison with the operands swapped, giving the reverse order.
            return second.TranslatedName.CompareTo(first.TranslatedName);
        }
    }
}
