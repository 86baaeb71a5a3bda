/*
 * A sauce as it is ladled: the recipe it was made by (or 0 for an unknown mix), its grams and its
 * colour.
 */
using System;
using UnityEngine;

namespace Pizza
{
    [Serializable]
    public class PizzaSauceStats
    {
        public int RecipeID;
        public float Grams;
        public FluidColorData FluidColorData = new FluidColorData();

        public string LocalizationKey => RecipeID != 0 ? "pizza_sauce_" + RecipeID : "pizza_sauce_custom";

        public Color GetColor()
        {
            return FluidColorData.EvaluateColor();
        }
    }
}
