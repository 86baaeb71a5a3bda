/*
 * Lets the tutorial hold back an available recipe's button, all but the first shown one when asked.
 */
using UnityEngine;

namespace CS.GUI.RecipeMenu
{
    public class RecipeMenuTutorialButtonInteractabilityHandler : MonoBehaviour
    {
        [SerializeField] private RecipeMenuSelectionButton button;

        public void SetButtonInteractability(bool desiredValue, bool excludeFirstActive = false)
        {
            bool allowed = desiredValue || excludeFirstActive && GUIRecipeMenuAvailableRecipes.ButtonInteractabilityHandler == this;
            button.LimitInteraction(!allowed);
        }
    }
}
