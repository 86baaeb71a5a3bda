namespace Cardboards
{
    /// <summary>
    /// The kinds of product a dish is made of.
    /// </summary>
    public enum DishProductType
    {
        Solid,
        Liquid,
        Spice,
        Sauce,
    }
}
