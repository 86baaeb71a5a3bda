/*
 * The kitchen's recipes: the ones the player knows, the templates pinned on the TV, and the orders
 * of the running day. While active and serving, a new order of a known recipe comes in at each
 * interval, up to the most the kitchen takes at once.
 */
using System.Collections.Generic;
using CS.GUI.TV;
using UnityEngine;

public class RecipesManager : TemporalSingleton<RecipesManager>
{
    public List<Recipe> knownRecipes = new List<Recipe>();
    public List<int> pinnedRecipeTemplates = new List<int>();
    public List<Recipe> currentRecipes = new List<Recipe>();

    public bool active = true;
    public bool disallowRecipeTrigger;

    [SerializeField] private float secondsBetweenOrders = 20f;
    [SerializeField] private int maxOrders = 6;

    private float nextOrderTime;

    private void Update()
    {
        if (!active || disallowRecipeTrigger || knownRecipes.Count == 0
            || Game.CurrentClassicGameService?.StandardTime.GetCurrentDayTime != DayTimeType.Serve
            || currentRecipes.Count >= maxOrders || Time.time < nextOrderTime)
        {
            return;
        }

        nextOrderTime = Time.time + secondsBetweenOrders;
        StartRecipe(knownRecipes[Random.Range(0, knownRecipes.Count)].CreateOrder());
    }

    public void StartRecipe(Recipe order)
    {
        currentRecipes.Add(order);
        TVUI.CreateOrder(order);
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
