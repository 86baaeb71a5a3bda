/*
 * Enables a blocking image only while a joystick is in control, refreshing it on enable and
 * whenever Game.Input reports a controller change.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Game;

namespace CS.GUI
{
    public class GUIJoystickCursorBlocker : MonoBehaviour
    {
        [SerializeField] private Image blockingImage;
        [SerializeField, Tooltip("Should currently selected object be cleared when player begins using mouse")] 
        private bool deselectOnCursorEnable;

        private void OnEnable()
        {
            UpdateImage();
            // Subscribed only while enabled and removed in OnDisable, so a disabled blocker
            // neither updates nor stays referenced by the event.
            Game.Input.OnControllerChanged += InputManager_OnControllerChanged;
        }

        private void OnDisable()
        {
            Game.Input.OnControllerChanged -= InputManager_OnControllerChanged;
        }

        private void InputManager_OnControllerChanged(Rewired.ControllerType controllerType)
        {
            UpdateImage();
            // When switching to the mouse, the current UI selection can be cleared so no element
            // stays highlighted.
            if (deselectOnCursorEnable && controllerType == Rewired.ControllerType.Mouse)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
        }

        private void UpdateImage()
        {
            blockingImage.enabled = Game.Input.JoystickControl;
        }
    }
}
