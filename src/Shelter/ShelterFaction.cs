/*
 * One of the shelter's factions: its name, whether it trades with the shelter yet, the recipes it
 * brings, and its quests and orders.
 */
using System;
using System.Collections.Generic;

namespace Shelter
{
    [Serializable]
    public class ShelterFaction
    {
        public int ID;
        public string NameLocalizationId;
        public bool IsActive;
        public List<int> RecipeIDs = new List<int>();
        public List<FactionQuest> Quests = new List<FactionQuest>();
        public List<FactionOrder> Orders = new List<FactionOrder>();

        /// <summary>A faction is done with once every one of its quests is.</summary>
        public bool IsCompleted => Quests.Count > 0 && Quests.TrueForAll(q => q.IsCompleted);

        public FactionQuest ActiveQuest => Quests.Find(q => q.IsActive && !q.IsCompleted);

        public string GetNameLocalizationdId()
        {
            return NameLocalizationId;
        }

        public string GetLocalizedName()
        {
            return Localization.Get(NameLocalizationId);
        }
    }
}
