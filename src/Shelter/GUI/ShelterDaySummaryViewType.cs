namespace Shelter.GUI
{
    /// <summary>The views of the shelter's end-of-day summary.</summary>
    public enum ShelterDaySummaryViewType
    {
        EndDayPopup,
    }
}
