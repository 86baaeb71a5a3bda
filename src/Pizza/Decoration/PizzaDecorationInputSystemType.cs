/*
 * Which decoration tool a provider is used with.
 */
namespace Pizza.Decoration
{
    public enum PizzaDecorationInputSystemType
    {
        NormalSizeSlice,
        NormalSizeWhole,
        Spice,
        Topping,
        Sauce,
        RollingPin,
    }
}
