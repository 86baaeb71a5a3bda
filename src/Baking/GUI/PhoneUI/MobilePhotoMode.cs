/*
 * Runs the phone's cake photo mode. Opening it hides the phone and has the photo manager create
 * cake instances with a custom outline. It also shows the post-screenshot overlay and lets the
 * photo camera move. Each frame, a hint popup shows while no cake is selected. A left click on a
 * selected cake hides outlines and the tutorial canvas, requests a screenshot and restores the
 * canvas after the frame ends. The screenshot taken and cancelled callbacks hide or restore the
 * overlay and outline. Closing reverses the setup and reports events.
 */
using CS.Cakes;
using CS.GUI;
using DG.Tweening;
using static Game;
using UnityEngine;
using UnityEngine.UI;
using Baking.GUI.PhoneUI.Sweetgram;
using Baking.PhotoOfTheDay;
using UnityEngine.Serialization;
using WIUtils;

namespace Baking.GUI.PhoneUI
{
    public class MobilePhotoMode : GUIPhotoModeBase
    {
        [SerializeField] private UnityEngine.UI.Slider cameraZoom;
        [SerializeField] private Canvas hideBeforeScreenshot;
        [SerializeField] private RectTransform hideAfterScreenshot;
        /// <summary>
        /// Side length in pixels of the square photo; PhotoSize uses it for both width and height,
        /// so 512 gives 512 by 512.
        /// </summary>
        [SerializeField] private int squarePhotoSize;
        [SerializeField] private GameObject cameraOverlayInfoPopup;
        public override bool RequireCursor => false;
        public override Vector2Int PhotoSize => new(squarePhotoSize, squarePhotoSize);

        public GameObject CameraOverlayInfoPopup
        {
            get { return cameraOverlayInfoPopup; }
        }

        /// <summary>
        /// Cleared on each Show and set when a screenshot is requested in Update; Hide reads it to
        /// decide whether to report closing without a photo.
        /// </summary>
        private bool PhotoTaken { get; set; }


        public override void ResetPhotoSettings()
        {
            base.ResetPhotoSettings();
        }

        public override void Show()
        {
            PhoneController.Me.ToggleVisible(false);
            PhotoTaken = false;
            PhotoOfTheDayManager.Me.CreateCakesInstances();
            PhotoOfTheDayManager.Me.HideOutlineOnAllCakes();
            PhotoOfTheDayManager.Me.SetCustomOutline();
            base.Show();
            
            // Reactivated on every open because OnScreenshotTaken deactivates it.
            hideAfterScreenshot.gameObject.SetActive(true);
            // With joystick control the cursor state is left untouched, here and in Hide.
            if (!Game.Input.JoystickControl)
            {
                Game.KitchenServices.KitchenInput.SetCursor(true);
            }

            Game.KitchenServices.KitchenInput.PhotoCamera.CanMove = true;
            GUIKitchen.Me.DecorationPhasesController.ForceHide();
            Game.Services.GetService<BakingService>()?.OthersEvents?.NotifyPhotomodeOpened();
        }

        public override void Hide()
        {
            base.Hide();
            // When the camera was opened by key shortcut, the cursor is not changed here.
            if (!Game.KitchenServices.KitchenInput.PhotoCamera.OpenByKeyShortcut)
            {
                if (!Game.Input.JoystickControl)
                {
                    Game.KitchenServices.KitchenInput.SetCursor(false);
                }
                
                PhoneController.Me.ToggleVisible(true);
            }

            if (!PhotoTaken)
            {
                Game.Services.GetService<BakingService>()?.OthersEvents?.NotifyPhotomodeClosedWithoutTakingPhoto();
            }
            
            Game.Services.GetService<BakingService>()?.OthersEvents?.NotifyPhotomodeClosed();
            
            // Mirrors Show in reverse: outlines hidden, cake instances cleared, then the default
            // outline restored.
            PhotoOfTheDayManager.Me.HideOutlineOnAllCakes();
            PhotoOfTheDayManager.Me.ClearCakesInstances();
            PhotoOfTheDayManager.Me.SetDefaultOutline();
            PhoneController.Me.ToggleVisible(true);
        }

        protected override void Start()
        {
            base.Start();
        }

        protected override void Update()
        {
            // No zoom, selection hint or shot is handled while inactive, while PhotoModeEffects
            // waits on a screenshot action, or during the in-game tutorial.
            if (!Active || PhotoModeEffects.Me.WaitingForScreenshotAction || Game.UIFacade.IsShowingBakingInGameTutorial)
            {
                return;
            }

            // The activeSelf checks mean SetActive is only called when the popup's state must
            // change, not every frame.
            if (PhotoOfTheDayManager.Me.CurrentSelectedCake == null && !CameraOverlayInfoPopup.activeSelf)
            {
                CameraOverlayInfoPopup.SetActive(true);
            }else if (PhotoOfTheDayManager.Me.CurrentSelectedCake != null && CameraOverlayInfoPopup.activeSelf)
            {
                CameraOverlayInfoPopup.SetActive(false);
            }
            
            if (PhotoOfTheDayManager.Me.CurrentSelectedCake != null && Game.Input.LeftClick.GetButtonDown())
            {
                // Outlines and the tutorial canvas are hidden before the screenshot is requested,
                // and the canvas is turned back on only after the end of the frame.
                PhotoOfTheDayManager.Me.HideOutlineOnAllCakes();
                SetTutorialCanvasVisibility(false);
                PhotoOfTheDayManager.Me.CurrentSelectedCake.GetType();
                PhotoModeEffects.Me.MakeScreenshot();
                PhotoTaken = true;
                Coroutines.StartWaitForEndOfFrame(() => { SetTutorialCanvasVisibility(true); });
            }

            //Camera zoom
            cameraZoom.value += Game.Input.Scroll.GetAxis();

        }

        /// <summary>
        /// Enables or disables the Canvas component rather than its GameObject, so the children
        /// keep their own active state.
        /// </summary>
        private void SetTutorialCanvasVisibility(bool desiredValue)
        {
            hideBeforeScreenshot.enabled = desiredValue;
        }

        public override void SetTutorialControlsScheme(PhotoModeControlsScheme scheme)
        {
            base.SetTutorialControlsScheme(scheme);
        }

        public override void OnScreenshotTaken(Texture2D tex)
        {
            // Update hid all outlines before the shot, so the custom outline is reapplied here
            // once the overlay is hidden.
            base.OnScreenshotTaken(tex);
            hideAfterScreenshot.gameObject.SetActive(false);
            PhotoOfTheDayManager.Me.SetCustomOutline();
        }

        public override void CancelScreenshotAction()
        {
            // Restores the overlay and outline so another cake can be selected and shot.
            base.CancelScreenshotAction();
            hideAfterScreenshot.gameObject.SetActive(true);
            PhotoOfTheDayManager.Me.SetCustomOutline();
        }
    }
}
