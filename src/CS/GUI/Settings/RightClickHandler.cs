/*
 * Raises onRight when the element is clicked with the right mouse button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace CS.GUI.Settings
{
    public class RightClickHandler : MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent onRight = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Right)
            {
                onRight.Invoke();
            }
        }
    }
}
