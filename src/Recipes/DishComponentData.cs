using System;

namespace Recipes
{
    /// <summary>A part of a dish (a sauce, a topping …): its name key and what it is made of.</summary>
    [Serializable]
    public class DishComponentData
    {
        public string ComponentName;
        public DishComponent data;
    }
}
