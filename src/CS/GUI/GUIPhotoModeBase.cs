/*
 * Base of a photo mode panel. Show opens it as the photo mode on screen, back at its default
 * settings and with the control hints of the player's controller; Hide closes it. A screenshot
 * goes to the panel's screenshot dialog, and the panel stands idle (not Active) until the dialog
 * is done with it.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIPhotoModeBase : MonoBehaviour
    {
        [SerializeField] protected GUIPhotomodeScreenshotDialogBase screenshotDialog;

        /// <summary>Open and not waiting on a screenshot's dialog.</summary>
        public bool Active { get; private set; }

        public virtual bool RequireCursor => true;

        /// <summary>The screenshot's size in pixels; the whole screen unless a photo mode says otherwise.</summary>
        public virtual Vector2Int PhotoSize => new Vector2Int(Screen.width, Screen.height);

        public virtual void Show()
        {
            gameObject.SetActive(true);
            Active = true;
            ResetPhotoSettings();
            SetTutorialControlsScheme(Game.Input.JoystickControl ? PhotoModeControlsScheme.Joystick : PhotoModeControlsScheme.Keyboard);
        }

        public virtual void Hide()
        {
            Active = false;
            gameObject.SetActive(false);
        }

        public virtual void ResetPhotoSettings()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
        }

        public virtual void SetTutorialControlsScheme(PhotoModeControlsScheme scheme)
        {
        }

        public virtual void OnScreenshotTaken(Texture2D tex)
        {
            Active = false;
            screenshotDialog.Show(tex);
        }

        /// <summary>The dialog is done with the screenshot: the panel takes input again.</summary>
        public virtual void CancelScreenshotAction()
        {
            PhotoModeEffects.Me.WaitingForScreenshotAction = false;
            Active = gameObject.activeSelf;
        }
    }
}
