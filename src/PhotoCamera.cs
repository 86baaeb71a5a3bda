/*
 * The photo mode's camera. The photo-mode key opens it where the game allows (photo mode not
 * blocked, no window or popup waiting for the player) and closes it again, unless a screenshot is
 * waiting in its dialog. Opening turns on photo mode's effects over the main camera and shows the
 * photo mode panel; closing does the reverse.
 */
using CS.GUI;
using CS.GUI.Popups;
using UnityEngine;

public class PhotoCamera : MonoBehaviour
{
    public bool CameraEnabled;

    /// <summary>Whether the player may turn the camera about while it is on.</summary>
    public bool CanMove;

    /// <summary>Set when the photo-mode key opened the camera rather than another screen.</summary>
    public bool OpenByKeyShortcut { get; private set; }

    [SerializeField] private GUIPhotoModeBase photoMode;

    private void Update()
    {
        if (!Game.Input.Photomode.GetButtonDown())
        {
            return;
        }

        if (CameraEnabled)
        {
            if (!PhotoModeEffects.Me.WaitingForScreenshotAction)
            {
                CloseCamera();
            }
        }
        else if (!PhotoModeEffects.Me.BlockPhotomode && !GUIGenericWindow.AnyWindowActive && !GUIPopup.AnyPopupActive)
        {
            OpenCamera(true);
        }
    }

    public void OpenCamera(bool byKeyShortcut)
    {
        OpenByKeyShortcut = byKeyShortcut;
        CameraEnabled = true;
        PhotoModeEffects.Me.EnablePhotoMode(photoMode, Camera.main);
        photoMode.Show();
    }

    public void CloseCamera()
    {
        CameraEnabled = false;
        photoMode.Hide();
        PhotoModeEffects.Me.DisablePhotoMode();
    }
}
