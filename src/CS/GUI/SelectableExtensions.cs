using UnityEngine.UI;

namespace CS.GUI
{
    /// <summary>
    /// Navigation set up over a group of selectables.
    /// </summary>
    public static class SelectableExtensions
    {
        /// <summary>Lets the engine find each selectable's neighbours, over the active ones only when asked.</summary>
        public static void SetAutoNavigation(this Selectable[] selectables, bool onlyActive = false)
        {
            foreach (Selectable selectable in selectables)
            {
                if (onlyActive && !selectable.gameObject.activeInHierarchy)
                {
                    continue;
                }

                Navigation navigation = selectable.navigation;
                navigation.mode = Navigation.Mode.Automatic;
                selectable.navigation = navigation;
            }
        }
    }
}
