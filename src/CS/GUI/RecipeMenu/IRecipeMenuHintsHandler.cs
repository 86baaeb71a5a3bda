/*
 * An element of the recipe menu builder that draws its input hints, and acts on their keys, while focused.
 */
using UnityEngine;

namespace CS.GUI.RecipeMenu
{
    public interface IRecipeMenuHintsHandler
    {
        void ShowHints(GUIInputTutorial customPrefab, GameObject customParent);
    }
}
