/*
 * Where a sauce's assets lie: the bundle and the name of its material for the ladle.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class PizzaSauceResourcesData
    {
        public int RecipeID;
        public string AssetBundlePath;
        public string AssetBundleMaterialForSauceInLadleName;
    }
}
