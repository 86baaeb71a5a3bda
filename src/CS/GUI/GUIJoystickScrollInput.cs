/*
 * Each frame, forwards vertical stick and/or d-pad scrolling to a scrollbar through
 * FakeCanvasPointer.
 */
using static Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIJoystickScrollInput : MonoBehaviour
    {
        [SerializeField] private GameObject requiredSelectedObject;
        [SerializeField] private Scrollbar controlledScrollbar;
        [SerializeField] private bool controlledWithStick = true;
        [SerializeField] private bool controlledWithDpad;

        private void Update()
        {
            // With no required object set, scrolling is always on; otherwise it runs only while
            // that object is the current selection.
            if(requiredSelectedObject == null || EventSystem.current.currentSelectedGameObject == requiredSelectedObject)
            {
                FakeCanvasPointer.ControlVerticalScroll(controlledScrollbar, 1f, controlledWithStick, controlledWithDpad);
            }
        }
    }
}
