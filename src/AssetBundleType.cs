/*
 * The kinds of asset bundle the game loads things from by ID.
 */
public enum AssetBundleType
{
    DUMMY,
    TOOL,
    CONTAINER,
    PRODUCT,
}
