/*
 * The sauce machine's bowl: the grams of each product put into it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Pizza
{
    public class SauceMachineContainer : Container
    {
        public Dictionary<int, float> CurrentIngredients { get; } = new Dictionary<int, float>();

        public bool IsEmpty => CurrentIngredients.Values.Sum() <= 0f;

        public void AddIngredient(int productId, float grams)
        {
            CurrentIngredients.TryGetValue(productId, out float had);
            CurrentIngredients[productId] = had + grams;
        }
    }
}
