/*
 * A row of the key-binding page: the action it binds, which half of an axis, and the button that
 * shows the bound key.
 */
using Rewired;
using UnityEngine;

namespace CS.GUI.Settings
{
    public class GUIKeyMappingRow : MonoBehaviour
    {
        [SerializeField] private string actionName;
        [SerializeField] private AxisRange actionRange = AxisRange.Full;
        [SerializeField] private TextButton button;

        public InputAction Action => ReInput.mapping.GetAction(actionName);
        public AxisRange ActionRange => actionRange;
        public TextButton Button => button;
    }
}
