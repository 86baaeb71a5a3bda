/*
 * The colours and sprites a GUI element takes in its normal, error and highlighted states.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIStylesheet : ScriptableObject
    {
        public Color normalColor = Color.white;
        public Color errorColor = Color.red;
        public Color highlightColor = Color.green;
        public Sprite normalSprite;
        public Sprite errorSprite;
        public Sprite highlightSprite;
    }
}
