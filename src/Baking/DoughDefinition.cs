/*
 * A dough the baking recipes know: the products it is made of, the recipe component it is, and
 * how its cake is baked.
 */
using System;
using System.Collections.Generic;

namespace Baking
{
    [Serializable]
    public class DoughDefinition
    {
        public int ID;
        public List<int> ProductIDs = new List<int>();
        public int RecipeComponent = -1;
        public BakingParameters BakingParameters = new BakingParameters();
    }
}
