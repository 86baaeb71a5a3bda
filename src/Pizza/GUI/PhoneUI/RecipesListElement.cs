/*
 * One recipe row of the phone's recipes list: its name and icon, a details button and a buy
 * button.
 */
using System;
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class RecipesListElement : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI recipeName;
        [SerializeField] private Image recipeIcon;
        [SerializeField] private Button detailsButton;
        [SerializeField] private Button buyButton;

        public Button DetailsButton => detailsButton;

        public void SetData(PizzaRecipeBase recipe, Action onDetails, Action onBuy)
        {
            recipeName.text = recipe.LocalizationKey;
            recipeIcon.sprite = recipe.RecipeIcon;
            detailsButton.onClick.RemoveAllListeners();
            detailsButton.onClick.AddListener(() => onDetails());
            buyButton.onClick.RemoveAllListeners();
            buyButton.onClick.AddListener(() => onBuy());
        }
    }
}
