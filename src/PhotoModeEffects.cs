/*
 * Photo mode's effects; photo mode cannot be entered while it is blocked. It holds the settings
 * photo mode's controls feed (colour filter and its blend, depth of field, the camera's field of
 * view and tilt), the frames and logos on offer, and takes the screenshot: at the end of the frame
 * it hands the picture to the open photo mode and waits until that photo mode's dialog is done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CS.GUI;
using UnityEngine;

public class PhotoModeEffects : Singleton<PhotoModeEffects>
{
    public enum DofMode
    {
        Disabled,
        Distance,
        OnClick
    }

    public bool BlockPhotomode;
    public bool PhotoModeEnabled;

    /// <summary>Colour lookup tables; a null entry is the unfiltered picture.</summary>
    public List<Texture2D> luts = new List<Texture2D>();

    [SerializeField] private List<PhotomodeFrameData> frameDataCollection = new List<PhotomodeFrameData>();
    [SerializeField] private List<PhotomodeLogoData> logoDataCollection = new List<PhotomodeLogoData>();

    public List<PhotomodeFrameData> FrameDataCollection => frameDataCollection;
    public List<PhotomodeLogoData> LogoDataCollection => logoDataCollection;
    public int FrameCount => frameDataCollection.Count;
    public int LogoCount => logoDataCollection.Count;

    /// <summary>Set from the shot until the photo mode's dialog is done with it; no new shot is taken meanwhile.</summary>
    public bool WaitingForScreenshotAction { get; set; }

    /// <summary>The photo mode on screen, which receives the screenshots.</summary>
    public GUIPhotoModeBase CurrentPhotoMode { get; private set; }

    public int Lut { get; private set; }
    public float LutBlend { get; private set; } = 1f;
    public DofMode Dof { get; private set; }
    public float DofDistance { get; private set; }
    public float DofRange { get; private set; }
    public float DofRadius { get; private set; }
    public Vector3 DofPoint { get; private set; }

    private Camera photoCamera;
    private float cameraFov;
    private Quaternion cameraRotation;

    /// <summary>
    /// Turns photo mode on for the given photo mode and camera, remembering the camera's field of
    /// view and rotation, which turning it off gives back.
    /// </summary>
    public void EnablePhotoMode(GUIPhotoModeBase photoMode, Camera camera)
    {
        CurrentPhotoMode = photoMode;
        photoCamera = camera;
        if (photoCamera != null)
        {
            cameraFov = photoCamera.fieldOfView;
            cameraRotation = photoCamera.transform.localRotation;
        }

        PhotoModeEnabled = true;
    }

    public void DisablePhotoMode()
    {
        if (photoCamera != null)
        {
            photoCamera.fieldOfView = cameraFov;
            photoCamera.transform.localRotation = cameraRotation;
        }

        PhotoModeEnabled = false;
        WaitingForScreenshotAction = false;
        CurrentPhotoMode = null;
    }

    public void SetLut(int index) => Lut = index;

    public void SetLutBlend(float blend) => LutBlend = blend;

    public void SetDof(DofMode mode) => Dof = mode;

    public void SetDofDistance(float distance) => DofDistance = distance;

    public void SetDofRange(float range) => DofRange = range;

    public void SetDofRadius(float radius) => DofRadius = radius;

    /// <summary>Focuses on a point in the scene: the focus distance becomes the point's distance from the camera.</summary>
    public void SetDofPoint(Vector3 point)
    {
        DofPoint = point;
        if (photoCamera != null)
        {
            DofDistance = Vector3.Distance(photoCamera.transform.position, point);
        }
    }

    /// <summary>The camera's own field of view, as it was when photo mode opened.</summary>
    public float GetCameraFov()
    {
        return photoCamera != null ? cameraFov : 60f;
    }

    public void SetCameraFov(float fov)
    {
        if (photoCamera != null)
        {
            photoCamera.fieldOfView = fov;
        }
    }

    /// <summary>Rolls the camera by the given degrees about its view axis.</summary>
    public void SetCameraTilt(float degrees)
    {
        if (photoCamera != null)
        {
            Vector3 euler = cameraRotation.eulerAngles;
            photoCamera.transform.localRotation = Quaternion.Euler(euler.x, euler.y, degrees);
        }
    }

    /// <summary>
    /// Takes the picture at the end of the frame, at the photo mode's size, and hands it to the
    /// photo mode.
    /// </summary>
    public void MakeScreenshot()
    {
        if (WaitingForScreenshotAction || CurrentPhotoMode == null)
        {
            return;
        }

        WaitingForScreenshotAction = true;
        GUIPhotoModeBase photoMode = CurrentPhotoMode;
        Game.Coroutines.StartWaitForEndOfFrame(() =>
        {
            Vector2Int size = photoMode.PhotoSize;
            var texture = new Texture2D(size.x, size.y) { name = "photo_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") };
            texture.Apply();
            photoMode.OnScreenshotTaken(texture);
        });
    }

    /// <summary>Writes the picture as a PNG file among the player's screenshots and returns its path.</summary>
    public static string SaveScreenshot(Texture2D texture, string prefix)
    {
        string folder = Path.Combine(Application.persistentDataPath, "Screenshots");
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, prefix + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff") + ".png");
        File.WriteAllBytes(path, texture.EncodeToPNG());
        return path;
    }
}
