/*
 * A settings choice stepped with left and right arrows: it shows the text of the chosen value and
 * tells its listeners when a value is chosen. The arrows step round, from the last value back to
 * the first, and do nothing while the control is not interactable.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUISettingsArrows : Selectable
    {
        [SerializeField] private string[] textValues = new string[0];
        [SerializeField] private Text valueText;

        private int value;

        public event Action<int> OnValueChanged;

        public string[] TextValues
        {
            get { return textValues; }
            set
            {
                textValues = value;
                SetValueWithoutNotify(this.value);
            }
        }

        /// <summary>Setting a value, in range, shows it and tells the listeners.</summary>
        public int Value
        {
            get { return value; }
            set
            {
                SetValueWithoutNotify(value);
                ValueChanged(this.value);
            }
        }

        public void SetValueWithoutNotify(int newValue)
        {
            value = Mathf.Clamp(newValue, 0, Mathf.Max(0, textValues.Length - 1));
            if (valueText != null && textValues.Length > 0)
            {
                valueText.text = textValues[value];
            }
        }

        public void Next()
        {
            Step(1);
        }

        public void Previous()
        {
            Step(-1);
        }

        protected virtual void ValueChanged(int newValue)
        {
            OnValueChanged?.Invoke(newValue);
        }

        private void Step(int direction)
        {
            if (interactable && textValues.Length > 0)
            {
                Value = (value + direction + textValues.Length) % textValues.Length;
            }
        }
    }
}
