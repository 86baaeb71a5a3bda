/*
 * A dish the kitchen can be ordered: its id, the products it needs and how an order of it is
 * shown. The recipes the player knows are templates; each order is a copy of one.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Recipe
{
    public int ID;
    public List<int> neededProducts = new List<int>();

    /// <summary>Changes asked for on this order; a pinned template has none.</summary>
    public List<string> recipeModifiers;

    /// <summary>Whether the player is told when this order is discarded.</summary>
    public bool ShouldDiscardNotification = true;

    public List<int> GetRecipeNeededProducts()
    {
        return neededProducts;
    }

    public Recipe CreateOrder()
    {
        var order = (Recipe)MemberwiseClone();
        order.recipeModifiers = recipeModifiers == null ? null : new List<string>(recipeModifiers);
        return order;
    }
}
