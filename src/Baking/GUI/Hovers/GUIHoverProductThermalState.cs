/*
 * The thermal bars of a product hover: how cooked the tracked part is, green up to done and red
 * past it, redrawn each frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Baking.GUI.Hovers
{
    public class GUIHoverProductThermalState : MonoBehaviour
    {
        [SerializeField] private Image greenFill;
        [SerializeField] private Image redFill;

        private ProductPart trackedPart;

        public void SetTrackedProductPart(ProductPart part, List<ProductPart> others)
        {
            trackedPart = part;
        }

        private void Update()
        {
            float goodness = 0f;
            if (trackedPart != null)
            {
                foreach (GoodnesType type in Enum.GetValues(typeof(GoodnesType)))
                    goodness += trackedPart.stats.thermalGoodness.GetAverageVisualValue(type);
            }

            greenFill.fillAmount = Mathf.Clamp(goodness, 0f, 100f) * 0.01f;
            redFill.fillAmount = Mathf.Clamp(goodness - 100f, 0f, 100f) * 0.01f;
        }
    }
}
