/*
 * The shelter's checkout: finds the dish a container stands for.
 */
using System.Linq;
using UnityEngine;

namespace Shelter.Checkout
{
    public class CheckoutService
    {
        public ShelterCheckoutDish GetContainerCheckoutDish(Container container)
        {
            return Object.FindObjectsOfType<ShelterCheckoutDish>().FirstOrDefault(x => x.DishContainer == container);
        }
    }
}
