/*
 * The sizes a pizza is made in.
 */
namespace Pizza
{
    public enum PizzaSize
    {
        Small,
        Medium,
        Large,
    }
}
