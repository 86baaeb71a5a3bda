/*
 * The picking of the day's menu: the recipes the player may put on it, the products promoted today,
 * and the menu picked last.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RecipeMenu
{
    public class MenuItemsManager
    {
        private readonly int recipeThreshold;

        public MenuItemsManager(int recipeThreshold)
        {
            this.recipeThreshold = recipeThreshold;
        }

        /// <summary>Whether the player knows enough recipes for a menu.</summary>
        public bool IsRecipeThresholdReached => TemporalSingleton<RecipesManager>.Me.knownRecipes.Count >= recipeThreshold;

        /// <summary>IDs of the recipes the player owns, each version of an upgraded one too.</summary>
        public List<int> AvailableRecipes => TemporalSingleton<RecipesManager>.Me.knownRecipes
            .Concat(TemporalSingleton<RecipesManager>.Me.upgradedRecipes).Select(r => r.ID).ToList();

        /// <summary>The recipes of the last menu picked for a day without a contest.</summary>
        public List<int> LastNonContestMenu { get; private set; } = new List<int>();

        /// <summary>The running day's menu and its dish of the day (-1 for none).</summary>
        public List<int> SelectedMenu { get; private set; } = new List<int>();
        public int DishOfTheDay { get; private set; } = -1;

        public bool IsPickingMenuFinished { get; set; }

        /// <summary>Takes the picked menu for the new day, which may then begin.</summary>
        public void SetMenu(List<int> menu, int dishOfTheDay)
        {
            SelectedMenu = new List<int>(menu);
            LastNonContestMenu = new List<int>(menu);
            DishOfTheDay = dishOfTheDay;
            IsPickingMenuFinished = true;
        }

        /// <summary>Draws up to count different products that the available recipes need.</summary>
        public List<int> DrawRandomPromotedProducts(int count)
        {
            List<int> products = AvailableRecipes
                .Select(id => TemporalSingleton<RecipesManager>.Me.GetRecipeTemplate(id))
                .SelectMany(r => r.GetRecipeNeededProducts()).Distinct().ToList();
            var drawn = new List<int>();
            while (drawn.Count < count && products.Count > 0)
            {
                int index = Random.Range(0, products.Count);
                drawn.Add(products[index]);
                products.RemoveAt(index);
            }

            return drawn;
        }
    }
}
