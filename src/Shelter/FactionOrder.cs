/*
 * A faction's order: the dishes it asks for, the cash it pays or costs, and the days left for it.
 */
using System;
using System.Collections.Generic;

namespace Shelter
{
    [Serializable]
    public class FactionOrder
    {
        public FactionOrderState State;
        public List<FactionOrderRequirement> OrderRequirements = new List<FactionOrderRequirement>();
        public float CashReward;
        public float CashPenalty;
        public int DaysLeft;

        [NonSerialized] public ShelterFaction Faction;

        /// <summary>The order's name: the special-order text with the ordering faction's name.</summary>
        public string GetLocalizedName()
        {
            return string.Format(Localization.Get("shelter_specialOrder"), Faction?.GetLocalizedName());
        }
    }
}
