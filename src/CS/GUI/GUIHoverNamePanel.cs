/*
 * A hover panel that shows the name key of what it describes; the panels of the kitchen's
 * machines, tools and spots extend it.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIHoverNamePanel : GUIObjectHover
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI nameText;

        protected void ShowName(string key)
        {
            gameObject.SetActive(true);
            nameText.text = key;
        }
    }
}
