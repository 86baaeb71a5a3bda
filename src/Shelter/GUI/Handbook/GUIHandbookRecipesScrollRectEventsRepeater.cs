/*
 * Passes drag and scroll pointer events received by this object on to a chosen ScrollRect, so
 * input over a panel that does not scroll moves that ScrollRect instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Shelter.GUI.Handbook
{
    // Left content should behave as if it is the one that receives the event - we need it when e.g. dragging the scroll.
    public class GUIHandbookRecipesScrollRectEventsRepeater : MonoBehaviour,
        IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
    {
        /// <summary>
        /// The ScrollRect that actually moves; every handler here calls into it directly.
        /// </summary>
        [SerializeField] private ScrollRect scrollRectToRepeatEvents;

        /// <summary>
        /// All five handlers forward unchanged, so the target ScrollRect gets the whole sequence
        /// from potential drag through begin, drag and end, plus wheel scrolling.
        /// </summary>
        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            scrollRectToRepeatEvents.OnInitializePotentialDrag(eventData);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            scrollRectToRepeatEvents.OnBeginDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            scrollRectToRepeatEvents.OnEndDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            scrollRectToRepeatEvents.OnDrag(eventData);
        }

        public void OnScroll(PointerEventData eventData)
        {
            scrollRectToRepeatEvents.OnScroll(eventData);
        }
    }
}
