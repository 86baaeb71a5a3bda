/*
 * The score of a dish at the checkout: the radiation it carries.
 */
using System;

namespace Shelter.Checkout.Corpus
{
    [Serializable]
    public class DishScore
    {
        public int Radiation;
    }
}
