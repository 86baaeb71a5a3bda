/*
 * The loose-products dispenser.
 */
namespace Baking
{
    public class LooseProductsDispenser : Tool
    {
    }
}
