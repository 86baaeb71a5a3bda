/*
 * The hashtags of the baking kitchen: those the day may call for, how many it calls for, and how
 * many of a cake's strongest hashtags count as its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class BakingHashtagsConfiguration
{
    public List<string> DailyHashtagsPool = new List<string>();
    public int DailyHashtagsCount = 3;
    public int TopHashtagsCount = 3;
    public List<BakingHashtagCategory> Categories = new List<BakingHashtagCategory>();
    /// <summary>The hashtags a millilitre of each product gives a dough, with their intensity.</summary>
    public Dictionary<int, Dictionary<string, float>> ProductHashtags = new Dictionary<int, Dictionary<string, float>>();
    /// <summary>The hashtags a product gives a dough by being in it at all.</summary>
    public Dictionary<int, List<string>> ProductBinaryHashtags = new Dictionary<int, List<string>>();

    public BakingHashtagCategory GetCategoryData(string name)
    {
        return Categories.Find(x => x.Name == name) ?? new BakingHashtagCategory { Name = name };
    }

    public Dictionary<string, float> GetProductHashtags(int productId)
    {
        return ProductHashtags.TryGetValue(productId, out var hashtags) ? hashtags : new Dictionary<string, float>();
    }

    public List<string> GetBinaryHashtagsFromProducts(List<int> productIds)
    {
        return productIds.Where(ProductBinaryHashtags.ContainsKey).SelectMany(id => ProductBinaryHashtags[id]).Distinct().ToList();
    }
}
