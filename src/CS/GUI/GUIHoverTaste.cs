/*
 * The hover of a container's tastes: one line per taste with its value, as the caller gives them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CS.GUI
{
    public class GUIHoverTaste : GUIObjectHover
    {
        [SerializeField] private TMPro.TMP_Text tastesText;

        public Container HoveredContainer { get; private set; }

        public void Show(Container container, Dictionary<int, float> tastes)
        {
            gameObject.SetActive(true);
            HoveredContainer = container;
            tastesText.text = string.Join("\n", tastes.Select(x => Localization.Get("taste_" + x.Key) + " " + x.Value.ToString("0")));
        }

        public override void Hide()
        {
            base.Hide();
            HoveredContainer = null;
        }
    }
}
