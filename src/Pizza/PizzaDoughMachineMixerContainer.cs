/*
 * The dough machine's mixer.
 */
namespace Pizza
{
    public class PizzaDoughMachineMixerContainer : Container
    {
    }
}
