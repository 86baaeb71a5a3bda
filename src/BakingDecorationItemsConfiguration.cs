/*
 * The decoration figurines of the baking kitchen: the hashtags each gives a cake.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Baking;

[Serializable]
public class BakingDecorationItemsConfiguration
{
    public Dictionary<int, Dictionary<string, float>> FigurinesHashtags = new Dictionary<int, Dictionary<string, float>>();

    public IEnumerable<BakingHashtag> FindFigurinesHashtags(int figurineId)
    {
        return FigurinesHashtags.TryGetValue(figurineId, out var hashtags)
            ? hashtags.Select(x => new BakingHashtag(x.Key, x.Value))
            : Enumerable.Empty<BakingHashtag>();
    }
}
