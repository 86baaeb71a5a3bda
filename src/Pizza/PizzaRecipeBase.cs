/*
 * A pizza add-on recipe, as an asset: its ID, kind, name key, icon and the grams of each product
 * it needs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pizza
{
    public class PizzaRecipeBase : ScriptableObject
    {
        public int ID;
        public PizzaRecipeType RecipeType;
        public string LocalizationKey;
        public Sprite RecipeIcon;
        public Dictionary<int, float> Ingredients = new Dictionary<int, float>();
    }
}
