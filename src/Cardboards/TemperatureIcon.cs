using System;
using UnityEngine;

namespace Cardboards
{
    /// <summary>
    /// The icon of a temperature range, from its minimum up to but not including its maximum.
    /// </summary>
    [Serializable]
    public class TemperatureIcon
    {
        public float minTemperature;
        public float maxTemperature;
        public Sprite icon;
    }
}
