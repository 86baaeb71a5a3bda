/*
 * The baking oven's timer knob.
 */
namespace Baking
{
    public class BakingOvenTimerInteractable : Tool
    {
    }
}
