/*
 * The pipette: a small container the player draws liquid into and drops it out of.
 */
namespace Shelter
{
    public class Pipette : Container
    {
    }
}
