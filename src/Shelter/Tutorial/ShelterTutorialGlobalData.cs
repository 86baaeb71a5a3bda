/*
 * Every shelter tutorial, and which of them the handbook's tutorials page lists.
 */
using System;
using System.Collections.Generic;

namespace Shelter.Tutorial
{
    [Serializable]
    public class ShelterTutorialGlobalData
    {
        public List<ShelterTutorialConfigurationData> Tutorials = new List<ShelterTutorialConfigurationData>();

        /// <summary>
        /// On the first day only the tutorials available then are listed, and while the tutorial
        /// shows its lessons only those it shows.
        /// </summary>
        public void GetTutorialsForTutorialWindow(out List<ShelterTutorialConfigurationData> tutorials, bool isDuringDay1, bool inShowTutorialsMode)
        {
            tutorials = Tutorials.FindAll(t => (!isDuringDay1 || t.AvailableDuringDay1) && (!inShowTutorialsMode || t.ShowDuringTutorial));
        }
    }
}
