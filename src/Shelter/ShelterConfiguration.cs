/*
 * The shelter add-on's configuration asset: how radioactive each product is.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Shelter
{
    public class ShelterConfiguration : ScriptableObject
    {
        [Serializable]
        public class ProductRadioactivity
        {
            public int productId;
            public int radioactivity;
        }

        public List<ProductRadioactivity> ProductsRadioactivity = new List<ProductRadioactivity>();

        /// <summary>The farm's boosters.</summary>
        public Configuration.ShelterFarmConfigurationNode Farm = new Configuration.ShelterFarmConfigurationNode();
    }
}
