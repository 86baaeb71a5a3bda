/*
 * The kinds of goodness a product is judged by.
 */
namespace Pizza
{
    public enum GoodnesType
    {
        ThermalBaking,
    }
}
