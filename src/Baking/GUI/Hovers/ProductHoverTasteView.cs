/*
 * The flavours taken into a product part and the parts beside it: one line per product, summed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Baking.GUI.Hovers
{
    public class ProductHoverTasteView : MonoBehaviour
    {
        [SerializeField] private TMPro.TMP_Text tastesText;

        public void Show(ProductPart part, List<ProductPart> others)
        {
            var parts = new List<ProductPart> { part };
            if (others != null)
                parts.AddRange(others.Where(x => x != part));
            var tastes = parts.SelectMany(x => x.stats.takenFlavours).GroupBy(x => x.Key).Select(x => (x.Key, Amount: x.Sum(t => t.Value)));
            tastesText.text = string.Join("\n", tastes.Select(x => Localization.Get("product_" + x.Key) + " " + x.Amount.ToString("0")));
        }
    }
}
