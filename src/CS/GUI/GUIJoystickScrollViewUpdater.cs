/*
 * Keeps the item a pad has selected in view by scrolling the list to it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CS.GUI
{
    [System.Serializable]
    public class GUIJoystickScrollViewUpdater
    {
        [SerializeField] private ScrollRect scrollRect;

        private GameObject scrolledTo;

        /// <summary>
        /// Scrolls to the selected one of the items when the selection changes, with a pad (or always
        /// when told so); in between, the stick and the d-pad scroll the list freely.
        /// </summary>
        public void Update(IEnumerable<GameObject> items, bool evenWithoutJoystick = false)
        {
            if (!Game.Input.JoystickControl && !evenWithoutJoystick || EventSystem.current == null)
            {
                return;
            }

            GameObject selected = EventSystem.current.currentSelectedGameObject;
            if (selected == scrolledTo)
            {
                return;
            }

            scrolledTo = selected;
            List<GameObject> list = items.ToList();
            int index = list.IndexOf(selected);
            if (index >= 0 && list.Count > 1)
            {
                scrollRect.verticalNormalizedPosition = 1f - (float)index / (list.Count - 1);
            }
        }
    }
}
