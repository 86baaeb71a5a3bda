/*
 * What the player may do in the kitchen right now: click on things and move about. The photo
 * camera, when the kitchen has one, takes over the view while it is on.
 */
using System.Collections;
using UnityEngine;
using XInputDotNetPure;

public class KitchenInput : MonoBehaviour
{
    public bool PlayerMovementEnabled = true;

    /// <summary>Set while the player skips time, when no menu may open.</summary>
    public bool TimeSkipping;

    /// <summary>The player's mouse sensitivity for looking about.</summary>
    public float mouseSensitivity = 1f;
    public PhotoCamera PhotoCamera;

    public bool ClickEnabled { get; private set; } = true;

    /// <summary>How far the player reaches to point at things.</summary>
    public float reach = 3f;

    /// <summary>What the player points at now.</summary>
    public Clickable CurrentHovered { get; private set; }

    public Clickable hoveredClickable => CurrentHovered;

    /// <summary>The clickable the hovered one lies in or on, if any.</summary>
    public Clickable secondHovered { get; private set; }

    public bool ClickLocked => !ClickEnabled;

    /// <summary>
    /// Follows what the player looks at, telling things when the pointer comes and goes, and
    /// passes the left click on to it while the game runs.
    /// </summary>
    private void Update()
    {
        Camera view = Camera.main;
        Clickable hovered = null;
        if (ClickEnabled && view != null && Physics.Raycast(view.transform.position, view.transform.forward, out RaycastHit hit, reach))
        {
            hovered = hit.collider.GetComponentInParent<Clickable>();
        }

        if (hovered != CurrentHovered)
        {
            Clickable left = CurrentHovered;
            CurrentHovered = hovered;
            secondHovered = hovered != null && hovered.transform.parent != null ? hovered.transform.parent.GetComponentInParent<Clickable>() : null;
            if (left != null)
            {
                left.OnHover(false, false);
            }

            if (hovered != null)
            {
                hovered.OnHover(true, false);
            }
        }

        if (CurrentHovered != null && !GameManager.Paused && Game.Input.LeftClick.GetButtonDown())
        {
            CurrentHovered.OnLeftClick();
        }
    }

    /// <summary>A short rumble of the pad.</summary>
    public void ForceFeedbackImpulse()
    {
        GamePad.SetVibration(PlayerIndex.One, 0.5f, 0.5f);
        StartCoroutine(StopFeedback());
    }

    private IEnumerator StopFeedback()
    {
        yield return new WaitForSecondsRealtime(0.1f);
        GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
    }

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
