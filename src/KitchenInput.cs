/*
 * What the player may do in the kitchen right now: click on things and move about. The photo
 * camera, when the kitchen has one, takes over the view while it is on.
 */
using UnityEngine;

public class KitchenInput : MonoBehaviour
{
    public bool PlayerMovementEnabled = true;

    /// <summary>Set while the player skips time, when no menu may open.</summary>
    public bool TimeSkipping;

    /// <summary>The player's mouse sensitivity for looking about.</summary>
    public float mouseSensitivity = 1f;
    public PhotoCamera PhotoCamera;

    public bool ClickEnabled { get; private set; } = true;

    public bool CursorLocked
    {
        get => Cursor.lockState == CursorLockMode.Locked;
        set => Cursor.lockState = value ? CursorLockMode.Locked : CursorLockMode.None;
    }

    public bool CursorVisible
    {
        get => Cursor.visible;
        set => Cursor.visible = value;
    }

    public void SetCursor(bool locked, bool visible)
    {
        CursorLocked = locked;
        CursorVisible = visible;
    }

    /// <summary>Locks the cursor for looking about, or frees and shows it for pointing at a screen.</summary>
    public void SetCursor(bool locked)
    {
        SetCursor(locked, !locked);
    }

    public void DisableClick()
    {
        ClickEnabled = false;
    }

    public void EnableClick()
    {
        ClickEnabled = true;
    }
}
