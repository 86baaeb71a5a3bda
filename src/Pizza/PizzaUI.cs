/*
 * Gives the pizza GUI scene-wide access to the skip-day panel and the tutorial message controller.
 * It fetches each one on first use and caches it in the serialized field, unless the field was
 * already assigned.
 */
using CS.GUI;

namespace Pizza
{
    public class PizzaUI : WIUtils.TemporalSingleton<PizzaUI>
    {
        #region Properties
        public GUIPizzaSkipDay SkipDay
        {
            get
            {
                if (guiSkipDay == null)
                {
                    // The true argument includes inactive children, so a hidden skip-day panel is
                    // still found. If none is found, the search runs again on the next access.
                    guiSkipDay = GUIKitchen.Me.transform.GetComponentInChildren<GUIPizzaSkipDay>(true);
                }
                return guiSkipDay;
            }
        }
        public UIPizzaTutorialMessageController TutorialMessageController
        {
            get
            {
                if (tutorialMessageController == null)
                {
                    // Returns null instead of throwing when the kitchen services or their
                    // container are not available yet, and retries on the next access.
                    tutorialMessageController = Game.KitchenServices?.ObjectContainer?.GetObject<UIPizzaTutorialMessageController>();
                }
                return tutorialMessageController;
            }
        }
        #endregion

        #region Serialize Fields
        [UnityEngine.SerializeField]
        GUIPizzaSkipDay guiSkipDay;

        [UnityEngine.SerializeField]
        UIPizzaTutorialMessageController tutorialMessageController;
        #endregion
    }
}
