/*
 * A ball of pizza dough; rolling flattens it until it is rolled out.
 */
using UnityEngine;

namespace Pizza
{
    public class PizzaDough : MonoBehaviour
    {
        public float RollProgress { get; private set; }

        public void Roll(float amount)
        {
            RollProgress = Mathf.Clamp01(RollProgress + amount);
        }
    }
}
