/*
 * The configuration shared by every kitchen.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonConfiguration : ScriptableObject
{
    public ProductsConfiguration Products;
    public InputManagerConfiguration InputManager;
    /// <summary>
    /// The lists start empty rather than null, so reading Kitchens or Prices on a new asset finds
    /// no entries instead of failing.
    /// </summary>
    public List<KitchenData> Kitchens = new List<KitchenData>();
    public MaterialsConfiguration Materials;
    public RecipesConfiguration Recipes;
    public List<ItemPrice> Prices = new List<ItemPrice>();
}
