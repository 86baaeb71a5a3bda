/*
 * A recipe's card on a screen: its name, a button for the recipe's details and one that unlocks
 * the recipe, or, in the notebook, a buy button that buys or upgrades it with cooking points.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.ScreenUI
{
    public class ScreenGUIRecipeButton : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedText recipeName;
        [SerializeField] protected Button infoButton;
        [SerializeField] private Button unlockButton;
        [SerializeField] private BuyRecipeButton buyRecipeButton;
        [SerializeField] private GameObject highlight;

        private bool canClickInTutorial = true;

        public Recipe Recipe { get; protected set; }

        /// <summary>The list that shows the card, which a purchase rebuilds.</summary>
        public ScreenGUIRecipesList Parent { get; set; }

        public BuyRecipeButton BuyRecipeButton => buyRecipeButton;

        public bool CanClickInTutorial
        {
            get => canClickInTutorial;
            set
            {
                canClickInTutorial = value;
                infoButton.interactable = value;
            }
        }

        public bool CanBuyInTutorial
        {
            set => buyRecipeButton.HandleInteractabilityDuringTutorial(value);
        }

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

        /// <summary>Shows the recipe; its buy button buys or upgrades it and then calls the matching action.</summary>
        public void SetData(Recipe recipe, Action<Recipe, bool> showInfo, Action<int> buyAction, Action<int> upgradeAction)
        {
            Recipe = recipe;
            recipeName.text = $"recipe_{recipe.ID}";
            infoButton.onClick.RemoveAllListeners();
            infoButton.onClick.AddListener(() => showInfo(Recipe, false));
            buyRecipeButton.Init(recipe, this, buyAction, upgradeAction);
        }

        /// <summary>After a purchase the list that shows the card is rebuilt on its tab.</summary>
        public virtual void BasicBuyAction(int recipeID)
        {
            Parent?.ShowRecipes();
        }

        public virtual void RefreshButton()
        {
            buyRecipeButton.Refresh();
        }

        public void Highlight(bool on)
        {
            highlight.SetActive(on);
        }

        public void HighlightBuyButton(bool on)
        {
            buyRecipeButton.Highlight(on);
        }
    }
}
