/*
 * A recipe's card on a screen: its name, a button for the recipe's details and one that unlocks
 * the recipe.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.ScreenUI
{
    public class ScreenGUIRecipeButton : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedText recipeName;
        [SerializeField] private Button infoButton;
        [SerializeField] private Button unlockButton;

        public Recipe Recipe { get; private set; }

        public void SetData(Recipe recipe, Action<Recipe, bool> showInfo, Action<int> unlock)
        {
            Recipe = recipe;
            recipeName.text = $"recipe_{recipe.ID}";
            infoButton.onClick.RemoveAllListeners();
            infoButton.onClick.AddListener(() => showInfo(recipe, false));
            unlockButton.onClick.RemoveAllListeners();
            unlockButton.onClick.AddListener(() =>
            {
                TemporalSingleton<UnlockRecipeAtEndDayManager>.Me.UnlockRecipe(recipe);
                unlock(recipe.ID);
            });
        }
    }
}
