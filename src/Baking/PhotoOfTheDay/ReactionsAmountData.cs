/*
 * One row of the reaction amount table: for a bakery tier and a number of matching hashtags, the
 * base reaction count before the random band offset is added.
 */
using System;
using UnityEngine;

namespace Baking.PhotoOfTheDay
{
    [Serializable]
    public class ReactionsAmountData
    {
        [SerializeField] private BakeryRankingTier tierLevel;
        public BakeryRankingTier TierLevel { get { return tierLevel; } set { tierLevel = value; } }
        
        [SerializeField] private int pairedHashtags;
        public int PairedHashtags { get { return pairedHashtags; } set { pairedHashtags = value; } }
        
        [SerializeField] private int reactionsAmount;
        public int ReactionsAmount { get { return reactionsAmount; } set { reactionsAmount = value; } }
    }
}
