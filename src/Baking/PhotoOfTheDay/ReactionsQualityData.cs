/*
 * One row of the quality table: for a tier, a complexity string and a reaction type,
 * ComplexityValue is the percentage of the base reaction count given to that reaction, read as
 * ComplexityValue / 100, so 50 means half.
 */
using System;
using UnityEngine;

namespace Baking.PhotoOfTheDay
{
    [Serializable]
    public class ReactionsQualityData
    {
        [SerializeField] private BakeryRankingTier tierLevel;
        public BakeryRankingTier TierLevel { get { return tierLevel; } set { tierLevel = value; } }
        
        [SerializeField] private string complexityType;
        public string ComplexityType { get { return complexityType; } set { complexityType = value; } }

        [SerializeField] private SocialReactionType reaction;
        public SocialReactionType Reaction { get { return reaction; } set { reaction = value; } }

        [SerializeField] private int complexityValue;
        public int ComplexityValue { get { return complexityValue; } set { complexityValue = value; } }
    }
}
