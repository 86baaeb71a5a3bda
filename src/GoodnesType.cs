/// <summary>
/// The ways a product is cooked, each with its own doneness.
/// </summary>
public enum GoodnesType
{
    Boiled,
    Fried,
    Baked,
    Grilled,
}
