/*
 * Leads the player through the experience flow at the end of the day; Ended once confirmed.
 */
namespace CS.GUI.Common
{
    public class GUIExperienceController : GUIConfirmWindow
    {
        public bool Ended => Accepted;

        public void ShowFlow()
        {
            Open();
        }
    }
}
