/*
 * The side panel with the running quests and tutorial steps; the pause menu hides it while the
 * game is paused during a tutorial.
 */
namespace CS.Quests
{
    public class QuestsPanel : Singleton<QuestsPanel>
    {
        public void ForceHide()
        {
            gameObject.SetActive(false);
        }

        public void ForceShow()
        {
            gameObject.SetActive(true);
        }
    }
}
