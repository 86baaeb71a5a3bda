/*
 * The heat a pizza has taken in the oven.
 */
using UnityEngine;

namespace Pizza
{
    public class PizzaHeatTakerComponent : MonoBehaviour
    {
        public float TakenHeat { get; private set; }

        public void TakeHeat(float heat)
        {
            TakenHeat += heat;
        }
    }
}
