/*
 * The dish analyzer: shows what an order is made of, until the player closes it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIDishAnalyzerWindow : GUIGenericWindow
    {
        [SerializeField] private AutoLocalizedText recipeName;
        [SerializeField] private Text products;

        public void OpenWindow(Recipe recipe)
        {
            recipeName.text = $"recipe_{recipe.ID}";
            products.text = string.Join("\n", recipe.GetRecipeNeededProducts().Select(id => Localization.Get($"product_{id}")));
            OpenWindow();
        }
    }
}
