/*
 * On-screen cursor driven by the camera axes. Each frame it moves its RectTransform, clamps it to
 * the canvas, converts it to screen pixels and feeds that point to a FakeCanvasPointer built over
 * the given raycaster. Init must be called to create the pointer, and a lock condition, when given
 * and true, freezes movement.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{

public class GUIVirtualCursor : MonoBehaviour
{
    [SerializeField]
    protected RectTransform    rekt;
    [SerializeField]
    protected GraphicRaycaster raycaster;

    [SerializeField]
    protected float CustomMouseSensitivityMultiplier = 1.0f;

    [SerializeField]
    protected float CustomJoypadSensitivityMultiplier = 6.0f;

    protected FakeCanvasPointer pointer;
    
    protected Func<Vector2> resolutionGetter;

    protected Func<bool> lockCondition;

    protected float CustomSensitivityMultiplier
    {
        // Joystick input uses the joypad multiplier, 6 by default; any other input uses the mouse
        // multiplier.
        get { return Game.Input.JoystickControl ? CustomJoypadSensitivityMultiplier : CustomMouseSensitivityMultiplier; }
    }

    public RectTransform Rect
    {
        get { return rekt; }
    }

    public virtual void Init(GraphicRaycaster raycaster, Func<bool> lockCondition = null)
    {
        this.raycaster = raycaster;
        this.lockCondition = lockCondition;
        
        pointer = new FakeCanvasPointer(raycaster);
    }

    public virtual Vector2 GetPositionOnScreen()
    {
        // The anchor point in pixels plus the anchored offset scaled from reference height to
        // screen height: with anchor (0, 1), offset (100, -50), reference height 1080 and a 2160
        // px screen, the result is (200, 2060).
        return new Vector2(rekt.anchorMin.x * Screen.width, rekt.anchorMin.y * Screen.height) + rekt.anchoredPosition * (Screen.height / GUIKitchen.Me.referenceHeight);
    }

    private bool shownBeforeStart;

    protected virtual void Start()
    {
        rekt = GetComponent<RectTransform>();
        if (!shownBeforeStart)
        {
            Hide();
        }
    }

    protected virtual void OnDisable()
    {
        pointer?.OnDisable();
    }

    protected virtual void Update()
    {
        if (lockCondition != null && lockCondition())
        {
            return;
        }

        Vector2 pos = rekt.anchoredPosition;
        // Each frame, axis values are scaled by 0.005 and the multiplier, with no frame-time
        // factor.
        pos += new Vector2(Game.Input.CameraHorizontal.GetAxis(), Game.Input.CameraVertical.GetAxis()) * 0.005f * CustomSensitivityMultiplier;
        
        // x stays between 0 and actualWidth - 20, and y between -referenceHeight + 20 and 0, so
        // the cursor moves in a space measured right and down from its anchor.
        pos.x = Mathf.Clamp(pos.x, 0, GUIKitchen.Me.actualWidth - 20f);
        pos.y = Mathf.Clamp(pos.y, -GUIKitchen.Me.referenceHeight + 20f, 0);
        rekt.anchoredPosition = pos;

        if (pointer != null)
        {
            pointer.Update(GetPositionOnScreen());
        }
    }

    public virtual void Hide()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    public virtual void Show()
    {
        shownBeforeStart = true;
        // Fetches the RectTransform here too, because Show can run before Start and ShowAtCenter
        // writes to it right after.
        if (rekt == null)
        {
            rekt = GetComponent<RectTransform>();
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    public virtual void ShowAtCenter()
    {
        Show();
        rekt.anchoredPosition = new Vector2(GUIKitchen.Me.actualWidth / 2f, -GUIKitchen.Me.referenceHeight / 2f);
    }
}

}
