using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's asset bundles; everything here ships with the game, so none is ever loading.
/// </summary>
public class AssetBundles
{
    private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

    public bool IsLoadingAnyAssetBundle => false;

    /// <summary>Puts an asset into a bundle, as the build does.</summary>
    public void Add(string bundlePath, Object asset)
    {
        assets[bundlePath + "/" + asset.name] = asset;
    }

    /// <summary>Loads by ID from the bundle of the kind: DUMMY from "dummy", and so on.</summary>
    public T LoadAsset<T>(AssetBundleType type, string assetName) where T : Object
    {
        return LoadAsset<T>(type.ToString().ToLowerInvariant(), assetName);
    }

    public T LoadAsset<T>(string bundlePath, string assetName) where T : Object
    {
        return assets.TryGetValue(bundlePath + "/" + assetName, out Object asset) ? asset as T : null;
    }
}
