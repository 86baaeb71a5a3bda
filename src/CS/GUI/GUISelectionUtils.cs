using UnityEngine;
using UnityEngine.EventSystems;

namespace CS.GUI
{
    /// <summary>
    /// Keeps a pad's UI selection on something.
    /// </summary>
    public static class GUISelectionUtils
    {
        /// <summary>
        /// With a pad in control and nothing selected, or only something hidden, selects the
        /// default element.
        /// </summary>
        public static void TrySelectDefaultElementForJoystick(GameObject defaultElement)
        {
            GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
            if (Game.Input.JoystickControl && EventSystem.current != null && (selected == null || !selected.activeInHierarchy))
            {
                EventSystem.current.SetSelectedGameObject(defaultElement);
            }
        }
    }
}
