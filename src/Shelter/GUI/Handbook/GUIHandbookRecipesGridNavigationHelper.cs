/*
 * Builds explicit controller navigation for the recipe grid from a flat, sorted element list and a
 * column count. Up and down move by one full row, left and right move by one index, and the first
 * row leads to the selectables above. Neighbors that are locked or out of range become null, so
 * directional input stops there.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace Shelter.GUI.Handbook
{
    public class GUIHandbookRecipesGridNavigationHelper
    {
        /// <summary>
        /// Each element gets a fresh Explicit navigation, replacing whatever it had before. Locked
        /// elements still get routes, but no route points to them. An empty list does nothing.
        /// </summary>
        public static void SetupGridElementsNavigation(List<GUIHandbookRecipesGridElement> elements, int columnCount, List<Selectable> upSelectables)
        {
            for (int i = 0; i < elements.Count; i++)
            {
                elements[i].Selectable.navigation = new Navigation
                {
                    mode = Navigation.Mode.Explicit,
                    selectOnUp = GetUpSelectable(elements, i, columnCount, upSelectables),
                    selectOnRight = GetRightSelectable(elements, i),
                    selectOnDown = GetDownSelectable(elements, i, columnCount),
                    selectOnLeft = GetLeftSelectable(elements, i)
                };
            }
        }

        /// <summary>
        /// Navigation is a struct, so it is copied, changed and assigned back; writing through
        /// upSelectable.navigation.selectOnDown directly would not compile.
        /// </summary>
        public static void SetupUpSelectablesNavigation(List<Selectable> upSelectables, Selectable downSelectable)
        {
            foreach (Selectable upSelectable in upSelectables)
            {
                Navigation navigation = upSelectable.navigation;

                navigation.selectOnDown = downSelectable;

                upSelectable.navigation = navigation;
            }
        }

        private static Selectable GetUpSelectable(List<GUIHandbookRecipesGridElement> elements, int elementIndex, int columnCount, List<Selectable> upSelectables)
        {
            // The whole first row goes up to upSelectables[0]; with no up selectables it falls
            // through and ends at null because the index goes negative.
            if (elementIndex < columnCount)
            {
                if (upSelectables.Count > 0)
                {
                    return upSelectables[0];
                }
            }

            // With 6 columns, element 8 goes up to element 2, and its down target is element 14 if
            // that exists and is unlocked.
            int upElementIndex = elementIndex - columnCount;
            GUIHandbookRecipesGridElement upElement = upElementIndex < 0 || upElementIndex >= elements.Count ? null : elements[upElementIndex];
            if (upElement == null || !upElement.IsUnlocked)
            {
                return null;
            }

            return upElement.Selectable;
        }

        private static Selectable GetRightSelectable(List<GUIHandbookRecipesGridElement> elements, int elementIndex)
        {
            // The modulo wraps only forward: the last element's right goes to index 0, and with 6
            // columns element 5's right is element 6, the start of the next row.
            int rightElementIndex = (elementIndex + 1) % elements.Count;
            GUIHandbookRecipesGridElement rightElement = rightElementIndex < 0 || rightElementIndex >= elements.Count ? null : elements[rightElementIndex];
            if (rightElement == null || !rightElement.IsUnlocked)
            {
                return null;
            }

            return rightElement.Selectable;
        }

        private static Selectable GetDownSelectable(List<GUIHandbookRecipesGridElement> elements, int elementIndex, int columnCount)
        {
            // There is no wrap downward; anything past the end of the list gives null.
            int downElementIndex = elementIndex + columnCount;
            GUIHandbookRecipesGridElement downElement = downElementIndex < 0 || downElementIndex >= elements.Count ? null : elements[downElementIndex];
            if (downElement == null || !downElement.IsUnlocked)
            {
                return null;
            }

            return downElement.Selectable;
        }

        private static Selectable GetLeftSelectable(List<GUIHandbookRecipesGridElement> elements, int elementIndex)
        {
            // For index 0, C# gives -1 for -1 % n, so the first element gets no left neighbor;
            // other indexes step back by one, including across rows.
            int leftElementIndex = (elementIndex - 1) % elements.Count;
            GUIHandbookRecipesGridElement leftElement = leftElementIndex < 0 || leftElementIndex >= elements.Count ? null : elements[leftElementIndex];
            if (leftElement == null || !leftElement.IsUnlocked)
            {
                return null;
            }

            return leftElement.Selectable;
        }
    }
}
