/*
 * The day-end screen shown while the kitchen is set for the next day; showing until confirmed,
 * and hidden by the day flow once the new day is ready.
 */
namespace CS.GUI.Common
{
    public class GUIDayEnd : GUIConfirmWindow
    {
        public bool IsShowing => gameObject.activeSelf && !Accepted;

        public void ShowDayEnd()
        {
            Open();
        }

        public void HideDayEnd()
        {
            gameObject.SetActive(false);
        }
    }
}
