/*
 * The TV's page with one recipe's details.
 */
using UnityEngine;

namespace CS.GUI.TV
{
    public class TVUIRecipeInfo : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedText recipeName;

        /// <summary>
        /// The recipe last passed to SetData; null until SetData is first called.
        /// </summary>
        public Recipe Recipe { get; private set; }

        public void SetData(Recipe recipe)
        {
            Recipe = recipe;
            recipeName.text = $"recipe_{recipe.ID}";
        }
    }
}
