/*
 * What a dish at the checkout answers: the faction it goes to, and the faction's quest or special
 * order it fills, if any.
 */
using System;

namespace Shelter.Checkout
{
    [Serializable]
    public class CheckoutChoices
    {
        public ShelterFaction Faction;
        public FactionQuest FactionQuest;
        public FactionOrder SpecialOrder;
    }
}
