using UnityEngine;
using UnityEngine.EventSystems;

namespace CS.GUI
{
    /// <summary>
    /// Keeps a pad's UI selection on something.
    /// </summary>
    public static class GUISelectionUtils
    {
        /// <summary>With a pad in control and nothing selected, selects the default element.</summary>
        public static void TrySelectDefaultElementForJoystick(GameObject defaultElement)
        {
            if (Game.Input.JoystickControl && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == null)
            {
                EventSystem.current.SetSelectedGameObject(defaultElement);
            }
        }
    }
}
