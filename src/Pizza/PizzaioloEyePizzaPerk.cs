/*
 * The pizzaiolo's eye: once unlocked, the sauce machine's hover shows the sauce its ingredients
 * would make.
 */
namespace Pizza
{
    public class PizzaioloEyePizzaPerk : BasicPerk
    {
    }
}
