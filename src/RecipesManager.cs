/*
 * The kitchen's recipes: the ones the player knows, the templates pinned on the TV, and the orders
 * of the running day. While active and serving, a new order of a known recipe comes in at each
 * interval, up to the most the kitchen takes at once.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI.TV;
using UnityEngine;

public class RecipesManager : TemporalSingleton<RecipesManager>
{
    /// <summary>A freshly drawn order.</summary>
    public class RecipeStart
    {
        public Recipe recipe;
    }

    public List<Recipe> knownRecipes = new List<Recipe>();

    /// <summary>The recipes the player does not know yet.</summary>
    public List<Recipe> lockedRecipes = new List<Recipe>();
    /// <summary>Recipes the player has upgraded; their upgrades are known now.</summary>
    public List<Recipe> upgradedRecipes = new List<Recipe>();
    public List<int> pinnedRecipeTemplates = new List<int>();
    public List<Recipe> currentRecipes = new List<Recipe>();

    public bool active = true;
    public bool disallowRecipeTrigger;

    [SerializeField] private float secondsBetweenOrders = 20f;
    [SerializeField] private int maxOrders = 6;

    private float nextOrderTime;

    private void Update()
    {
        if (!active || Game.CurrentClassicGameService?.StandardTime.GetCurrentDayTime != DayTimeType.Serve)
        {
            return;
        }

        foreach (Recipe order in currentRecipes)
        {
            order.currentTime += Time.deltaTime;
        }

        if (disallowRecipeTrigger || knownRecipes.Count == 0 || currentRecipes.Count >= maxOrders || Time.time < nextOrderTime)
        {
            return;
        }

        nextOrderTime = Time.time + secondsBetweenOrders;
        StartRecipe(knownRecipes[Random.Range(0, knownRecipes.Count)].CreateOrder());
    }

    /// <summary>Every recipe of the game's current content, as the recipes configuration holds them.</summary>
    public List<Recipe> GetRecipes()
    {
        return Game.Configurations.Common.Recipes.GetRecipesByContentID(GameManager.Me.CurrentContentIDs);
    }

    public Recipe GetRecipeTemplate(int id)
    {
        return GetRecipes().Find(r => r.ID == id);
    }

    /// <summary>Starts an order of the recipe at once (a new order of it when asked), with the recipe's own wait time when the time is negative.</summary>
    public void StartRecipe(Recipe recipe, float timeInSeconds, bool newOrder)
    {
        Recipe order = newOrder ? recipe.CreateOrder() : recipe;
        if (timeInSeconds >= 0f)
        {
            order.currentTime = order.EstimatedTime - timeInSeconds;
        }

        StartRecipe(order);
    }

    /// <summary>Buys a locked recipe with cooking points; false when the player can't yet.</summary>
    public bool BuyRecipe(Recipe recipe)
    {
        if (!lockedRecipes.Contains(recipe) || !recipe.CanBeUnlocked())
        {
            return false;
        }

        PlayerStats.Me.cookingPoints -= recipe.Price;
        lockedRecipes.Remove(recipe);
        knownRecipes.Add(recipe);
        return true;
    }

    /// <summary>Upgrades a known recipe with cooking points: its upgrade becomes known in its place.</summary>
    public bool UpgradeRecipe(Recipe recipe)
    {
        Recipe upgrade = recipe.IsUpgradable() ? GetRecipeTemplate(recipe.UpgradeID) : null;
        if (!knownRecipes.Contains(recipe) || upgrade == null || !upgrade.CanBeUnlocked())
        {
            return false;
        }

        PlayerStats.Me.cookingPoints -= upgrade.Price;
        knownRecipes.Remove(recipe);
        upgradedRecipes.Add(recipe);
        knownRecipes.Add(upgrade);
        return true;
    }

    public void StartRecipe(Recipe order)
    {
        currentRecipes.Add(order);
        TVUI.CreateOrder(order);
        Singleton<Hintorial>.Me?.Send(HintorialType.RecipeStart);
    }

    /// <summary>
    /// Draws a new order of a known recipe that the fame level allows, of the given workload; null
    /// when no recipe fits.
    /// </summary>
    public RecipeStart TryDrawRecipe(FameInfo fameInfo, int workloadIntensity)
    {
        List<Recipe> fitting = knownRecipes.Where(r => r.UnlockFame <= fameInfo.level && r.WorkloadIntensity == workloadIntensity).ToList();
        return fitting.Count == 0 ? null : new RecipeStart { recipe = fitting[Random.Range(0, fitting.Count)].CreateOrder() };
    }

    /// <summary>Puts the new order in the old one's place, on the TV too.</summary>
    public void SwitchRecipes(RecipeStart newRecipe, Recipe oldRecipe)
    {
        int index = currentRecipes.IndexOf(oldRecipe);
        if (index < 0)
        {
            return;
        }

        currentRecipes[index] = newRecipe.recipe;
        TVUI.RemoveOrder(oldRecipe);
        TVUI.CreateOrder(newRecipe.recipe);
    }

    public void ResetRecipeTime(Recipe recipe)
    {
        recipe.ResetTime();
    }

    public void AddTimeToCurrentRecipes(float seconds)
    {
        currentRecipes.ForEach(r => r.AddTime(seconds));
    }

    /// <summary>Closes the day's orders and takes no new ones until the next day allows them.</summary>
    public void FinishDay()
    {
        disallowRecipeTrigger = true;

        foreach (Recipe order in currentRecipes.ToArray())
        {
            currentRecipes.Remove(order);
            TVUI.RemoveOrder(order);
        }
    }
}
