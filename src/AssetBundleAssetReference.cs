/*
 * Points at an asset of the game's asset bundles; the game ships its assets with it, so the
 * reference holds the asset itself.
 */
using UnityEngine;

[System.Serializable]
public class AssetBundleAssetReference
{
    public Object asset;

    public T LoadAsset<T>() where T : Object
    {
        return asset as T;
    }
}
