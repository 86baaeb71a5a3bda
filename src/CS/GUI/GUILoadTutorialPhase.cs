/*
 * The screen where the player picks a tutorial step to start again from.
 */
namespace CS.GUI
{
    public class GUILoadTutorialPhase : GUISingleInitWindow
    {
        public static GUILoadTutorialPhase Me { get; private set; }

        private void Awake()
        {
            Me = this;
        }
    }
}
