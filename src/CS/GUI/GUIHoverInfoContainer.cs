/*
 * The standard hover of a container: its name key and a row per product it holds, with the
 * summed amount. The hover window keeps a pool of these and gives each new container the next.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CS.GUI
{
    public class GUIHoverInfoContainer : GUIObjectHover
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI headerText;
        [SerializeField] private GUIHoverWindowElement productPrefab;
        [SerializeField] private RectTransform contentTransform;

        private readonly List<GUIHoverWindowElement> rows = new List<GUIHoverWindowElement>();

        public Container HoveredContainer { get; private set; }

        public void Show(Container container, bool refresh)
        {
            gameObject.SetActive(true);
            HoveredContainer = container;
            headerText.text = "container_" + container.id;
            if (!refresh)
                return;

            rows.ForEach(row => row.IsFree = true);
            foreach (var byId in container.parts.GroupBy(part => part.stats.productID))
            {
                var row = rows.FirstOrDefault(x => x.IsFree);
                if (row == null)
                {
                    row = Instantiate(productPrefab);
                    row.transform.SetParent(contentTransform, false);
                    rows.Add(row);
                }

                row.ProductParts = byId.ToList();
                row.Count = byId.Sum(part => part.GetMass());
                row.Fill(WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(byId.Key));
            }
        }

        public override void Hide()
        {
            base.Hide();
            HoveredContainer = null;
        }
    }
}
