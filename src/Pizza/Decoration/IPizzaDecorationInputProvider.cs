/*
 * What the player takes from at a decoration spot (a bain-marie, a sauce pot, the rolling pin):
 * the product it gives, the tool it is used with, and what happens once a use lands on a pizza.
 */
namespace Pizza.Decoration
{
    public interface IPizzaDecorationInputProvider
    {
        int DecorationProductId { get; }
        PizzaDecorationInputSystemType DecorationInputSystemType { get; }

        void AfterOnPizzaPlace();
    }
}
