/*
 * The day-end screen shown while the kitchen is set for the next day; showing until the player
 * closes it, and hidden by the day flow once the new day is ready.
 */
namespace CS.GUI.Common
{
    public class GUIDayEnd : GUIGenericWindow
    {
        public bool IsShowing => IsActive;

        public void ShowDayEnd()
        {
            OpenWindow();
        }

        public void HideDayEnd()
        {
            HideWindow();
        }
    }
}
