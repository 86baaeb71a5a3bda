/*
 * The pad's hint and key in the recipe menu builder's details view: back to the list of recipes.
 */
using UnityEngine;

namespace CS.GUI.RecipeMenu
{
    public class RecipeMenuRecipeDetailsControllerInputHandler : MonoBehaviour
    {
        [SerializeField] private GUIRecipeMenuAvailableRecipes availableRecipes;

        public void ShowHintsForJoystick(GUIInputTutorial customPrefab, GameObject customParent)
        {
            if (Game.Input.RecipeLessDetails.GetButtonDown(true, "ui_customMenu_hint_back", customPrefab, customParent))
            {
                availableRecipes.transform.parent.gameObject.SetActive(true);
                availableRecipes.HandleRecipeDetailsViewClosed();
                availableRecipes.SelectDefaultButton();
            }
        }
    }
}
