/*
 * The standard hover of a product or of product parts: the product's name key and icon, and for
 * parts their summed amount.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIHoverProduct : GUIObjectHover
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI nameText;
        [SerializeField] private TMPro.TMP_Text countText;
        [SerializeField] private Image icon;

        /// <summary>
        /// At most one of these two is set: each Show call sets one and clears the other.
        /// </summary>
        public Product HoveredProduct { get; private set; }
        public ProductPart HoveredPart { get; private set; }

        public void ShowProduct(Product product)
        {
            HoveredProduct = product;
            HoveredPart = null;
            // A whole product shows no amount, only its name and icon.
            Fill(product.group, "");
        }

        public void Show(ProductPart part) => Show(part, null);

        public void Show(ProductPart part, List<ProductPart> others)
        {
            HoveredProduct = null;
            HoveredPart = part;
            var group = WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(part.ID);
            // The others are added without the part itself, so a list that includes it does not
            // count it twice: part 2, others [part, 3] gives 5.
            float mass = part.GetMass() + (others ?? new List<ProductPart>()).Where(x => x != part).Sum(x => x.GetMass());
            Fill(group, PresentationUtils.GetProductCountString(group, mass, "", false));
        }

        private void Fill(ProductGroup group, string count)
        {
            gameObject.SetActive(true);
            nameText.text = "product_" + group.id;
            icon.sprite = group.icon;
            countText.text = count;
        }

        /// <summary>
        /// Clears both hovered references, so nothing still reads as hovered once the panel is
        /// gone.
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            HoveredProduct = null;
            HoveredPart = null;
        }
    }
}
