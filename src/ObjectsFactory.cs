/*
 * Makes the kitchen's objects from their templates, which the asset bundles hold by ID.
 */
using UnityEngine;

public class ObjectsFactory
{
    /// <summary>The template of the container with the ID; null when none is shipped.</summary>
    public GameObject GetContainerTemplate(int id, bool instantiate)
    {
        GameObject template = Game.AssetBundles.LoadAsset<GameObject>(AssetBundleType.CONTAINER, id.ToString());
        return instantiate && template != null ? Object.Instantiate(template) : template;
    }
}
