/*
 * Every frame, asks GUISelectionUtils to select the assigned default element for joystick use;
 * defaultElement must be set.
 */
using static Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIJoystickDefaultSelectable : MonoBehaviour
    {
        [SerializeField] private Selectable defaultElement;

        private void Update()
        {
            GUISelectionUtils.TrySelectDefaultElementForJoystick(defaultElement.gameObject); 
        }
    }
}
