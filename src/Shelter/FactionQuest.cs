/*
 * A faction's quest: its texts, what it rewards, and the requirements that complete it.
 */
using System;
using System.Collections.Generic;

namespace Shelter
{
    [Serializable]
    public class FactionQuest
    {
        public string Name;
        public string DescriptionActive;
        public List<string> RewardNames = new List<string>();
        public List<FactionQuestRequirement> Requirements = new List<FactionQuestRequirement>();
        public bool IsActive;

        [NonSerialized] public ShelterFaction Faction;

        public bool IsCompleted => Requirements.TrueForAll(r => r.IsCompleted);
    }
}
