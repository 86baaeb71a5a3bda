/*
 * The pizza oven: pizzas on its spots take heat each second, and its info panels are shown when
 * the pizzas in it change, and hidden when it is empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pizza
{
    public class PizzaOvenStand : Tool
    {
        [SerializeField] private PizzaOvenFlowManager pizzaOvenFlowManager = new PizzaOvenFlowManager();
        [SerializeField] private PizzaInOvenUI inOvenUI;
        /// <summary>
        /// Heat added per second to each pizza on a spot; PizzaOven.GetPizzaBakeTime divides 100 by
        /// it, so 10 means 10 seconds to full heat.
        /// </summary>
        [SerializeField] private float heatPerSecond = 10f;

        /// <summary>
        /// The spot contents last shown, with nulls for empty spots; the panels change only when
        /// this differs.
        /// </summary>
        private List<PizzaBase> pizzasShown = new List<PizzaBase>();

        public PizzaOvenFlowManager PizzaOvenFlowManager => pizzaOvenFlowManager;
        public float HeatPerSecond => heatPerSecond;

        protected override void sendInfoToHoverWindow()
        {
            CS.GUI.GUIKitchen.Me.hoverWindow.Show(this);
        }

        private void Update()
        {
            var pizzas = pizzaOvenFlowManager.GetPizzas();
            foreach (var (inSpot, pizza) in pizzas)
            {
                if (inSpot)
                {
                    // Scaled by the frame's length, so heat builds at heatPerSecond per second
                    // whatever the frame rate.
                    pizza.PizzaHeatTakerComponent.TakeHeat(heatPerSecond * Time.deltaTime);
                }
            }

            var inOven = pizzas.Select(p => p.Item2).ToList();
            // Compared spot by spot, so a pizza moving between spots also counts as a change.
            if (!inOven.SequenceEqual(pizzasShown))
            {
                pizzasShown = inOven;
                if (pizzas.Any(p => p.Item1))
                {
                    inOvenUI.Show(this);
                }
                else
                {
                    inOvenUI.Hide(this);
                }
            }
        }
    }
}
