/*
 * Settings arrows that a panel fills at run time: a label, its place in the panel and the value
 * stored for it. A chosen value goes out with that place, so the panel knows which setting it is.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUISettingsArrowsCustomizable : GUISettingsArrows
    {
        [SerializeField] private Text nameText;

        private int index;

        public event Action<int, int> OnValueChangedWithPref;

        public void SetData(string nameLocID, int index, int value)
        {
            this.index = index;
            nameText.text = Localization.Get(nameLocID);
            SetValueWithoutNotify(value);
        }

        protected override void ValueChanged(int newValue)
        {
            base.ValueChanged(newValue);
            OnValueChangedWithPref?.Invoke(newValue, index);
        }
    }
}
