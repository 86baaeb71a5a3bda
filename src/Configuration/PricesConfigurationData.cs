/*
 * The prices of the things the caravan trades.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
    public class PricesConfigurationData : ScriptableObject
    {
        public List<PriceData> prices = new List<PriceData>();

        [System.Serializable]
        public class PriceData
        {
            public int id;
            public float price;
        }
    }
}
