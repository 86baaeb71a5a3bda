/*
 * The prices of the things the player buys, as the common configuration lists them.
 */
public static class Prices
{
    /// <summary>0 for a thing with no price listed.</summary>
    public static float GetPrice(int id, AssetBundleType type)
    {
        return Game.Configurations.Common.Prices.Find(x => x.id == id && x.type == type)?.price ?? 0f;
    }
}
