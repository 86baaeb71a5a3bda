/*
 * The screen where the player picks a tutorial step to start again from.
 */
namespace CS.GUI
{
    public class GUILoadTutorialPhase : GUISingleInitWindow
    {
        public static GUILoadTutorialPhase Me { get; private set; }

        /// <summary>Registers itself when the scene loads, then waits hidden.</summary>
        private void Awake()
        {
            Me = this;
            gameObject.SetActive(false);
        }
    }
}
