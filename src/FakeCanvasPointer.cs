/*
 * A mouse pointer for a canvas that lies in the world (the TV) or under a virtual cursor: the host
 * moves it to a screen position each frame, and it tells the UI under it that the pointer entered
 * or left, and that it was clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FakeCanvasPointer
{
    private readonly GraphicRaycaster raycaster;
    private GameObject hovered;

    public FakeCanvasPointer(GraphicRaycaster raycaster)
    {
        this.raycaster = raycaster;
    }

    /// <summary>Whether the UI under the pointer can be scrolled.</summary>
    public bool CanScroll => hovered != null && hovered.GetComponentInParent<ScrollRect>() != null;

    public void Update(Vector2 screenPosition)
    {
        var eventData = new PointerEventData(EventSystem.current) { position = screenPosition };
        var results = new List<RaycastResult>();
        raycaster.Raycast(eventData, results);
        GameObject target = results.Count > 0 ? results[0].gameObject : null;

        if (target != hovered)
        {
            Exit(eventData);
            hovered = target;
            if (hovered != null)
            {
                ExecuteEvents.ExecuteHierarchy(hovered, eventData, ExecuteEvents.pointerEnterHandler);
            }
        }

        // The click presses what the pointer is over.
        if (hovered != null && Game.Input.LeftClick.GetButtonDown())
        {
            ExecuteEvents.ExecuteHierarchy(hovered, eventData, ExecuteEvents.pointerClickHandler);
        }
    }

    /// <summary>
    /// Scrolls the scrollbar with the pad's vertical stick and/or d-pad, at the speed given as
    /// scrollbar lengths per second.
    /// </summary>
    public static void ControlVerticalScroll(Scrollbar scrollbar, float speed, bool withStick = true, bool withDpad = true)
    {
        float direction = (withStick ? Game.Input.UIVertical.GetAxis() : 0f)
                          + (withDpad ? (Game.Input.DPadUp.GetButton() ? 1f : 0f) - (Game.Input.DPadDown.GetButton() ? 1f : 0f) : 0f);
        scrollbar.value = Mathf.Clamp01(scrollbar.value + Mathf.Clamp(direction, -1f, 1f) * speed * Time.unscaledDeltaTime);
    }

    public void OnDisable()
    {
        Exit(new PointerEventData(EventSystem.current));
    }

    private void Exit(PointerEventData eventData)
    {
        if (hovered != null)
        {
            ExecuteEvents.ExecuteHierarchy(hovered, eventData, ExecuteEvents.pointerExitHandler);
        }

        hovered = null;
    }

    /// <summary>Scrolls with the pad's stick and d-pad; reversed, the stick and d-pad scroll the other way.</summary>
    public static void ControlVerticalScroll(Scrollbar scrollbar, float speed, bool isReversed)
    {
        ControlVerticalScroll(scrollbar, isReversed ? -speed : speed, true, true);
    }
}
