/*
 * A button with a text label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class TextButton : Button
    {
        [SerializeField] private Text label;

        public void SetText(string text)
        {
            label.text = text;
        }
    }
}
