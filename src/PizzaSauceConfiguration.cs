/*
 * Where each sauce's assets are found, by the recipe it is made by.
 */
using System.Collections.Generic;
using Pizza;
using UnityEngine;

public class PizzaSauceConfiguration : ScriptableObject
{
    public List<PizzaSauceResourcesData> SauceResources = new List<PizzaSauceResourcesData>();

    public PizzaSauceResourcesData GetPizzaSauceResourcesDataByRecipeID(int recipeId)
    {
        return SauceResources.Find(data => data.RecipeID == recipeId);
    }
}
