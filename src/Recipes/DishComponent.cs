using System.Collections.Generic;
using UnityEngine;

namespace Recipes
{
    /// <summary>A dish component's asset: the description keys of the steps that make it.</summary>
    public class DishComponent : ScriptableObject
    {
        public List<string> descriptions = new List<string>();

        public List<string> GetDescription()
        {
            return descriptions;
        }
    }
}
