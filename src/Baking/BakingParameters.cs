/*
 * How a cake is best baked: for how long and how hot.
 */
using System;

namespace Baking
{
    [Serializable]
    public class BakingParameters
    {
        public float PreferredSecondsTime;
        public float PreferredCelsiusTemperature;
    }
}
