/*
 * Finds the quality row for one tier, reaction type and complexity string; the complexity must
 * equal the cake's string exactly, and a missing row yields null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Baking.PhotoOfTheDay
{
    [Serializable]
    public class PhotoOfTheDayReactionsQualityConfigurationData : List<ReactionsQualityData>
    {
        [SerializeField] private List<ReactionsQualityData> dataCollection;
        
        public ReactionsQualityData this[BakeryRankingTier tier, SocialReactionType reactionType, string complexity] 
        {
            get
            {
                return dataCollection.Find(value => value.TierLevel == tier && value.Reaction == reactionType && value.ComplexityType == complexity);
            }
        }
    }
}
