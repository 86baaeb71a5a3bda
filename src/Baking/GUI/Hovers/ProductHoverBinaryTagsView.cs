/*
 * The tab of hashtags a dough has by holding a product at all: one line each.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Baking.GUI.Hovers
{
    public class ProductHoverBinaryTagsView : ProductHoverTab
    {
        [SerializeField] private TMPro.TMP_Text tagsText;

        public void Show(List<string> hashtags)
        {
            Show();
            tagsText.text = string.Join("\n", hashtags);
        }
    }
}
