/*
 * The header of a product hover: the tracked product's or part's name key, icon and amount (a
 * part's together with the parts beside it).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Baking.GUI.Hovers
{
    public class ProductHoverHeader : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI nameText;
        [SerializeField] private TMPro.TMP_Text quantityText;
        [SerializeField] private Image icon;

        public void SetTrackedProduct(Product product)
        {
            Fill(product.group, "");
        }

        public void SetTrackedProductPart(ProductPart part, List<ProductPart> others)
        {
            if (part == null)
                return;
            var group = WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(part.ID);
            float mass = part.GetMass() + (others ?? new List<ProductPart>()).Where(x => x != part).Sum(x => x.GetMass());
            Fill(group, PresentationUtils.GetProductCountString(group, mass, "", false));
        }

        private void Fill(ProductGroup group, string quantity)
        {
            nameText.text = "product_" + group.id;
            icon.sprite = group.icon;
            quantityText.text = quantity;
        }
    }
}
