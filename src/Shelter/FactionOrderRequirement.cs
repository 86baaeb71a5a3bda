/*
 * What a faction order asks for: an amount of one recipe's dish.
 */
using System;

namespace Shelter
{
    [Serializable]
    public class FactionOrderRequirement
    {
        public int RecipeID;
        public int Amount = 1;
    }
}
