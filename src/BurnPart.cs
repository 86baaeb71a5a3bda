/// <summary>
/// A burnt piece left from a product.
/// </summary>
public class BurnPart : ProductPart
{
}
