/*
 * A mouse pointer for a canvas that lies in the world (the TV): the host moves it to a screen
 * position each frame, and it tells the UI under it that the pointer entered or left.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CS.GUI
{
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

            if (target == hovered)
            {
                return;
            }

            Exit(eventData);
            hovered = target;
            if (hovered != null)
            {
                ExecuteEvents.ExecuteHierarchy(hovered, eventData, ExecuteEvents.pointerEnterHandler);
            }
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
    }
}
