using System;
using Shelter.Tutorial;

namespace Shelter
{
    /// <summary>
    /// The shelter kitchen's tutorial: the first day's lessons, the fifth day's, and the tutorials'
    /// data.
    /// </summary>
    [Serializable]
    public class ShelterTutorial
    {
        public bool IsActive { get; set; }

        public DayFiveController DayFiveController = new DayFiveController();

        public ShelterTutorialGlobalData GlobalData = new ShelterTutorialGlobalData();
    }
}
