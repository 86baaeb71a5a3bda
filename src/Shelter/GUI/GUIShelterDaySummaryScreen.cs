/*
 * A window of the shelter's end-of-day summary. Each kind says which view it is; a screen that
 * moves on by its own buttons turns the summary's next button off, and every screen can be shut
 * at once.
 */
using CS.GUI;

namespace Shelter.GUI
{
    public abstract class GUIShelterDaySummaryScreen : GUIGenericWindow
    {
        public abstract ShelterDaySummaryViewType ViewType { get; }

        public bool DisableNextButton { get; protected set; }

        public virtual void CloseInstant()
        {
            HideWindow();
        }
    }
}
