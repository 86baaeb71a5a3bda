/*
 * The shelter farm's configuration: each kind of booster's name, description and icon.
 */
using System;
using System.Collections.Generic;
using Shelter;
using UnityEngine;

namespace Configuration
{
    [Serializable]
    public class ShelterFarmConfigurationNode
    {
        [Serializable]
        public class BoosterData
        {
            public Booster.Types type;
            public string nameLocalizationKey;
            public string descriptionLocalizationKey;
            public Sprite icon;
        }

        public List<BoosterData> BoostersData = new List<BoosterData>();
    }
}
