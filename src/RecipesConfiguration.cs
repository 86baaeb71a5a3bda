/*
 * Every recipe template of the game, each tagged with the content (base game or add-on) it belongs to.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RecipesConfiguration : ScriptableObject
{
    public List<Recipe> recipes = new List<Recipe>();

    public List<Recipe> GetRecipesByContentID(IEnumerable<string> contentIDs)
    {
        return recipes.Where(r => contentIDs.Contains(r.GetContentID())).ToList();
    }
}
