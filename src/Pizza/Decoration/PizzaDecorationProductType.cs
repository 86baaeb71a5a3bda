/*
 * How a decoration product lies on a pizza.
 */
namespace Pizza.Decoration
{
    public enum PizzaDecorationProductType
    {
        Slice,
        Whole,
        Spice,
        Grated,
    }
}
