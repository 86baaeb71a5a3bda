/*
 * The cake-covering dispenser.
 */
namespace Baking
{
    public class CakeCoveringDispenser : Tool
    {
    }
}
