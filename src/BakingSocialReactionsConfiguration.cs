/*
 * What each social reaction is worth in points, and the points a bakery needs for each ranking
 * tier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WIUtils;

[Serializable]
public class BakingSocialReactionsConfiguration
{
    [SerializeField] private List<SerializablePair<SocialReactionType, int>> reactionPoints = new List<SerializablePair<SocialReactionType, int>>();
    [SerializeField] private List<SerializablePair<BakeryRankingTier, int>> tierMinPoints = new List<SerializablePair<BakeryRankingTier, int>>();

    /// <summary>A reaction type with no entry is worth nothing.</summary>
    public int GetReactionPoints(SocialReactionType type)
    {
        return reactionPoints.Find(x => x.Key == type)?.Value ?? 0;
    }

    /// <summary>The highest tier whose minimum the points reach; the lowest tier otherwise.</summary>
    public BakeryRankingTier GetTier(int points)
    {
        BakeryRankingTier tier = BakeryRankingTier.Local;
        foreach (SerializablePair<BakeryRankingTier, int> pair in tierMinPoints)
        {
            if (points >= pair.Value && pair.Key > tier)
            {
                tier = pair.Key;
            }
        }

        return tier;
    }
}
