/*
 * A product's name, icon and heat bar: the bar fills up to the heat at which it is done.
 */
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza
{
    public class ThermalProductBar : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI productName;
        [SerializeField] private Image icon;
        [SerializeField] private Image heatFill;
        [SerializeField] private float doneHeat = 100f;

        public void SetProductData(string localizationKey, Sprite sprite, Color color)
        {
            productName.text = localizationKey;
            icon.sprite = sprite;
            icon.color = color;
        }

        public void UpdateThermal(float heat)
        {
            heatFill.fillAmount = Mathf.Clamp01(heat / doneHeat);
        }
    }
}
