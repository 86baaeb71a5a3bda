/*
 * The oven's two pizza spots, left and right.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pizza
{
    [Serializable]
    public class PizzaOvenFlowManager
    {
        [SerializeField] private List<Transform> spots = new List<Transform>();

        /// <summary>For each spot, whether it holds a pizza, and the pizza.</summary>
        public List<(bool, PizzaBase)> GetPizzas()
        {
            var pizzas = new List<(bool, PizzaBase)>();
            foreach (var spot in spots)
            {
                var pizza = spot.GetComponentInChildren<PizzaBase>();
                pizzas.Add((pizza != null, pizza));
            }

            return pizzas;
        }
    }
}
