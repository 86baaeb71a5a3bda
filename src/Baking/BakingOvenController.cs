/*
 * The baking oven.
 */
namespace Baking
{
    public class BakingOvenController : Tool
    {
    }
}
