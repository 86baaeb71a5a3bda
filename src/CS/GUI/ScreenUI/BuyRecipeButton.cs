/*
 * Buys a locked recipe or upgrades a known one with cooking points, and switches a recipe's
 * details between its base and upgraded version. Its buttons can be held back during the tutorial.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.ScreenUI
{
    public class BuyRecipeButton : MonoBehaviour
    {
        [SerializeField] private Button buyButton;
        [SerializeField] private Button upgradeButton;
        [SerializeField] private Button infoButton;
        [SerializeField] private Text priceText;
        [SerializeField] private GameObject highlight;

        private Recipe recipe;
        private Action<int> buyAction;
        private Action<int> upgradeAction;
        private bool allowedInTutorial = true;

        private void Awake()
        {
            buyButton.onClick.AddListener(Buy);
            upgradeButton.onClick.AddListener(Upgrade);
        }

        public void Init(Recipe recipe, ScreenGUIRecipeButton owner, Action<int> buyAction, Action<int> upgradeAction)
        {
            this.recipe = recipe;
            this.buyAction = buyAction;
            this.upgradeAction = upgradeAction;
            Refresh();
        }

        /// <summary>Buy shows for a locked recipe, upgrade for a known one that has an upgrade; each only while affordable.</summary>
        public void Refresh()
        {
            RecipesManager recipes = RecipesManager.Me;
            bool locked = recipes.lockedRecipes.Contains(recipe);
            Recipe upgrade = !locked && recipes.knownRecipes.Contains(recipe) && recipe.IsUpgradable() ? recipes.GetRecipeTemplate(recipe.UpgradeID) : null;
            buyButton.gameObject.SetActive(locked);
            buyButton.interactable = allowedInTutorial && recipe.CanBeUnlocked();
            upgradeButton.gameObject.SetActive(upgrade != null);
            upgradeButton.interactable = allowedInTutorial && upgrade != null && upgrade.CanBeUnlocked();
            priceText.text = (locked ? recipe.Price : upgrade?.Price ?? 0).ToString();
        }

        public void Update()
        {
            if (recipe != null)
            {
                Refresh();
            }
        }

        public void Buy()
        {
            if (allowedInTutorial && RecipesManager.Me.BuyRecipe(recipe))
            {
                buyAction?.Invoke(recipe.ID);
            }
        }

        public void Upgrade()
        {
            if (allowedInTutorial && RecipesManager.Me.UpgradeRecipe(recipe))
            {
                upgradeAction?.Invoke(recipe.ID);
            }
        }

        /// <summary>The info button switches the details between the base and the upgraded recipe; it shows only where there is an upgrade.</summary>
        public void SetInfoButtonOnClick(Action onClick, bool showsUpgraded)
        {
            infoButton.gameObject.SetActive(recipe.IsUpgradable());
            infoButton.onClick.RemoveAllListeners();
            infoButton.onClick.AddListener(() => onClick());
        }

        public void HandleInteractabilityDuringTutorial(bool allowed)
        {
            allowedInTutorial = allowed;
            Refresh();
        }

        public void Highlight(bool on)
        {
            highlight.SetActive(on);
        }
    }
}
