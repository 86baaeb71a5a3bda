/*
 * One band of random offsets: a base reaction count strictly between MinRangeValue and
 * MaxRangeValue has a random integer from MinRandomValue up to, but not including, MaxRandomValue
 * added to it.
 */
using System;
using UnityEngine;

namespace Baking.PhotoOfTheDay
{
    [Serializable]
    public class ReactionsAmountModifierData
    {
        [SerializeField] private int minRangeValue;
        public int MinRangeValue { get { return minRangeValue; } set { minRangeValue = value; } }
        
        [SerializeField] private int maxRangeValue;
        public int MaxRangeValue { get { return maxRangeValue; } set { maxRangeValue = value; } }
        
        [SerializeField] private int minRandomValue;
        public int MinRandomValue { get { return minRandomValue; } set { minRandomValue = value; } }
        
        [SerializeField] private int maxRandomValue;
        public int MaxRandomValue { get { return maxRandomValue; } set { maxRandomValue = value; } }
    }
}
