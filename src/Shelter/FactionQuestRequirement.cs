/*
 * One requirement of a faction quest: a count of something to reach, told when progress is made.
 */
using System;
using UnityEngine;

namespace Shelter
{
    [Serializable]
    public class FactionQuestRequirement
    {
        public event Action<FactionQuestRequirement> StateChanged;

        public string DescriptionLocalizationId;
        public int RequiredProgress = 1;
        public bool DisplayProgress;
        public int Progress;

        public bool IsCompleted => Progress >= RequiredProgress;

        public string LocalizedDescription => Localization.Get(DescriptionLocalizationId);
    }
}
