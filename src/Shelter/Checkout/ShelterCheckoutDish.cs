/*
 * A dish standing at the shelter's checkout: the container it is served in, what it answers (the
 * faction it goes to, and its quest or special order) and its score.
 */
using Shelter.Checkout.Corpus;
using UnityEngine;

namespace Shelter.Checkout
{
    public class ShelterCheckoutDish : MonoBehaviour
    {
        public Container DishContainer;
        public CheckoutChoices CheckoutChoices = new CheckoutChoices();
        public DishScore Score = new DishScore();
    }
}
