/*
 * The kitchen's screen: holds the game windows of the running kitchen and the screen-wide fader.
 */
using CS.GUI.Common;
using CS.GUI.Elements;
using CS.GUI.Popups;
using UnityEngine;

namespace CS.GUI
{
    public class GUIKitchen : Singleton<GUIKitchen>
    {
        public GUIContestSummary contestSummary;
        public GUIDaySummary daySummary;
        public GUIExperienceController experienceController;
        public GUIDayEnd dayend;
        public GUIMenuSelection menuSelection;
        public Intercom intercom;
        public GUIDishAnalyzerWindow dishAnalyzerWindow;
        public GUITutorial tutorial;
        public GUIPopup defaultPopup;

        public CanvasGroup fader;
        public GameObject dayEndBackground;

        public bool PauseMenuBlocked { get; private set; }

        /// <summary>The side panels (hints and the like) stay hidden while photo mode is on.</summary>
        public bool SideMenusShouldBeHidden => Game.KitchenServices?.KitchenInput.PhotoCamera?.CameraEnabled ?? false;

        public void BlockPauseMenu(bool block)
        {
            PauseMenuBlocked = block;
        }
    }
}
