/*
 * Tests on product kinds.
 */
public static class ProductTypeExtensions
{
    /// <summary>True when the type includes the kind.</summary>
    public static bool Is(this ProductType type, ProductType kind)
    {
        return (type & kind) != 0;
    }
}
