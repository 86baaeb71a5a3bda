/*
 * The perk points the baking kitchen rewards: those a photo of the day brings at each ranking tier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WIUtils;

[Serializable]
public class BakingPerksConfiguration
{
    [SerializeField] private List<SerializablePair<BakeryRankingTier, int>> photoOfTheDayPerkPoints = new List<SerializablePair<BakeryRankingTier, int>>();

    public int GetPerkPointsRewardForPhotoOfTheDay(BakeryRankingTier tier)
    {
        return photoOfTheDayPerkPoints.Find(x => x.Key == tier)?.Value ?? 0;
    }
}
