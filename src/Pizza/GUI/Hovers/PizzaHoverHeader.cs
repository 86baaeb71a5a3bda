/*
 * Draws the tracked pizza's heat in the hover header, polling it every frame and drawing zero when
 * no pizza is tracked.
 */
using Pizza;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Pizza.GUI.Hovers
{
    public class PizzaHoverHeader : MonoBehaviour
    {
        [SerializeField] AutoLocalizedTextMeshProUGUI tmpName;
        [SerializeField] TMPro.TextMeshProUGUI tmpQuantity;
        [SerializeField] Image nameBackground;
        [SerializeField] Image greenBar;
        [SerializeField] Image redBar;
        [SerializeField] Color colorDark;
        [SerializeField] Color colorLight;
        PizzaBase trackedPizza;

        void Update()
        {
            if(trackedPizza != null)
            {
                SetHeat(trackedPizza.PizzaHeatTakerComponent.TakenHeat);
            }
            else
            {
                SetHeat(0);
            }
        }

        public void SetTrackedPizza(PizzaBase pizza)
        {
            trackedPizza = pizza;
        }

        public void SetHeat(float heat)
        {
            // Above 0.01 heat, the name background appears and the texts switch to the light
            // colour.
            bool heated = heat > 0.01f;
            nameBackground.gameObject.SetActive(heated);
            tmpName.color = tmpQuantity.color = heated ? colorLight : colorDark;

            // Green covers 0 to 100 heat and red the next 100. Heat 150 gives 1.5 and 0.5, which
            // Image clamps to full green and half red.
            float bar = heat * 0.01f;
            greenBar.fillAmount = bar;
            redBar.fillAmount = bar - 1;
        }
    }
}
