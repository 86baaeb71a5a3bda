/*
 * Looks up the base reaction count for a bakery tier and a paired hashtag count, then adds a
 * random offset chosen by the configured band the base falls in. Rows are read from its own
 * serialized lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Baking.PhotoOfTheDay
{
    [Serializable]
    public class PhotoOfTheDayReactionsAmountConfigurationData : List<ReactionsAmountData>
    {
        [SerializeField] private List<ReactionsAmountData> dataCollection;
        [SerializeField] private List<ReactionsAmountModifierData> dataCollectionModifiers;
        
        /// <summary>
        /// Returns 0 when no row matches exactly; the offset is added only to a found row.
        /// </summary>
        public int this[BakeryRankingTier tier, int pairedHashtags] 
        {
            get
            {
                ReactionsAmountData data =
                    dataCollection.Find(value => value.TierLevel == tier && value.PairedHashtags == pairedHashtags);

                if (data == null)
                {
                    return 0;
                }

                return data.ReactionsAmount + GetModifierValue(data.ReactionsAmount);
            }
        }

        /// <summary>
        /// Takes the first band whose bounds strictly enclose the value. Random.Range with ints
        /// excludes the max, so a band of -5 and 5 adds -5 to 4. When no band matches, Range(0, 0)
        /// gives 0.
        /// </summary>
        private int GetModifierValue(int value)
        {
            ReactionsAmountModifierData modifierData = dataCollectionModifiers.Find(x => value > x.MinRangeValue && value < x.MaxRangeValue);
            int min = modifierData?.MinRandomValue ?? 0;
            int max = modifierData?.MaxRandomValue ?? 0;
            
            return UnityEngine.Random.Range(min, max);
        }
    }
}
