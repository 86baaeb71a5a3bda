/*
 * Shows one recipe's information in sandbox mode with a button that starts cooking it. Hide also
 * deselects the back button.
 */
using CS.GUI.TV;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.ScreenUI
{
    public class ScreenGUISandboxDetailsView : MonoBehaviour
    {
        [SerializeField]
        private ScreenGUISandbox windowManager = null;
        [SerializeField]
        private TVUIRecipeInfo recipeInfo = null;
        [SerializeField]
        private Button btnStartRecipe = null;


        [SerializeField]
        private SelectedDeselectedSpriteSwitcher btnBack = null;

        public void Show(Recipe r)
        {
            gameObject.SetActive(true);
            recipeInfo.SetData(r);

            // Old listeners are removed so a click starts only the recipe shown now, not every
            // recipe viewed before.
            btnStartRecipe.onClick.RemoveAllListeners();
            btnStartRecipe.onClick.AddListener(delegate()
            {
                RecipesManager.Me.StartRecipe(r, -1f, true);
            });
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            btnBack.Deselect();
        }
    }
}
