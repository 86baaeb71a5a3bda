/*
 * A customer's pizza order, timed from the moment it was placed.
 */
using UnityEngine;

namespace Pizza
{
    public class PizzaOrder
    {
        private readonly float startTime = Time.time;

        public float TimeFromStartInSeconds => Time.time - startTime;
    }
}
