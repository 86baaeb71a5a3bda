/*
 * Helpers on game objects.
 */
using UnityEngine;

namespace WIUtils
{
    public static class GameObjectExtensions
    {
        /// <summary>Puts the object and everything under it on the layer.</summary>
        public static void SetLayerRecursive(this GameObject gameObject, int layer)
        {
            foreach (Transform child in gameObject.GetComponentsInChildren<Transform>(true))
            {
                child.gameObject.layer = layer;
            }
        }
    }
}
