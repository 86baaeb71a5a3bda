/*
 * The baking oven's temperature knob.
 */
namespace Baking
{
    public class BakingOvenTemperatureInteractable : Tool
    {
    }
}
