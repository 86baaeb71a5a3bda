/// <summary>
/// The game's asset bundles; everything here ships with the game, so none is ever loading.
/// </summary>
public class AssetBundles
{
    public bool IsLoadingAnyAssetBundle => false;
}
