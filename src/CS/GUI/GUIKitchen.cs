/*
 * The kitchen's screen: holds the game windows of the running kitchen and the screen-wide fader.
 */
using CS.GUI.Common;
using CS.GUI.Elements;
using CS.GUI.Popups;
using CS.GUI.Settings;
using UnityEngine;
using UnityEngine.UI;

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
        public GUIHintorialWindow hintorialWindow;
        public GUITimer timerWindow;
        public GUISettings GUISettings;
        public GUIPauseMenu pauseMenu;
        public GUIPhotoModeBase photoMode;
        public DecorationPhasesController DecorationPhasesController;
        public GUIHoverWindow hoverWindow;

        /// <summary>Dims the kitchen screen behind a menu.</summary>
        public GameObject uiDim;

        public CanvasGroup fader;
        public GameObject dayEndBackground;
        [SerializeField] private WorldSpaceVirtualCursor worldSpaceVirtualCursor;

        public WorldSpaceVirtualCursor WorldSpaceVirtualCursor => worldSpaceVirtualCursor;

        /// <summary>The screen height the layout is made for, and the width it takes at the screen's shape.</summary>
        public float referenceHeight = 1080f;
        public float actualWidth => referenceHeight * Screen.width / Screen.height;

        public bool PauseMenuBlocked { get; private set; }

        /// <summary>The side panels (hints and the like) stay hidden while photo mode is on.</summary>
        public bool SideMenusShouldBeHidden => Game.KitchenServices?.KitchenInput.PhotoCamera?.CameraEnabled ?? false;

        /// <summary>A rect's position in layout units, measured from the screen's top left.</summary>
        public Vector2 GetScaledPositionOfRect(RectTransform rect)
        {
            float scale = referenceHeight / Screen.height;
            return new Vector2(rect.position.x * scale, (rect.position.y - Screen.height) * scale);
        }

        public void SetScaledPositionOfRect(RectTransform rect, Vector2 scaledPosition)
        {
            float scale = Screen.height / referenceHeight;
            rect.position = new Vector3(scaledPosition.x * scale, scaledPosition.y * scale + Screen.height, rect.position.z);
        }

        private int pauseMenuClosedFrame = -1;

        private void Start()
        {
            hintorialWindow.Init();
            worldSpaceVirtualCursor?.Init(GetComponent<GraphicRaycaster>(), () => new Vector2(actualWidth, referenceHeight));
            pauseMenu.WindowClosed += () => pauseMenuClosedFrame = Time.frameCount;
        }

        private bool popupOpenAtFrameStart;

        private void Update()
        {
            popupOpenAtFrameStart = GUIPopup.AnyPopupActive;
        }

        /// <summary>
        /// Cancel opens the pause menu, after the frame's windows have had the key; not in the frame
        /// the same key closed it, nor while a popup was open, which the key belongs to.
        /// </summary>
        private void LateUpdate()
        {
            if (Game.Input.Cancel.GetButtonDown() && !PauseMenuBlocked && !pauseMenu.IsActive && pauseMenuClosedFrame != Time.frameCount && !popupOpenAtFrameStart && !GUIPopup.AnyPopupActive)
            {
                pauseMenu.OpenWindow();
            }
        }

        public void ToggleUIDim(bool dim)
        {
            uiDim.SetActive(dim);
        }

        public void QuitToMenu(System.Action onComplete)
        {
            GameManager.Me.QuitToMenu(onComplete);
        }

        public void BlockPauseMenu(bool block)
        {
            PauseMenuBlocked = block;
        }
    }
}
