/*
 * The prices of the things the caravan trades.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
    public class PricesConfigurationData : ScriptableObject
    {

        [System.Serializable]
        public class PriceData
        {
            public float price;
        }
    }
}
