/*
 * What the kitchen's pizza oven asks of a pizza: the baking time that brings it to its full heat.
 */
using UnityEngine;

namespace Pizza
{
    public static class PizzaOven
    {
        /// <summary>
        /// A pizza is done at 100 heat, so the time is 100 over the oven's heat per second; 0 when
        /// the kitchen has no oven.
        /// </summary>
        public static float GetPizzaBakeTime()
        {
            var oven = Object.FindObjectOfType<PizzaOvenStand>();
            return oven != null && oven.HeatPerSecond > 0f ? 100f / oven.HeatPerSecond : 0f;
        }
    }
}
