using System;

namespace Shelter.Tutorial
{
    /// <summary>The lessons of the shelter's fifth day; active while they run.</summary>
    [Serializable]
    public class DayFiveController
    {
        public bool IsActive;
    }
}
