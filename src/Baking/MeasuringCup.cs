/*
 * The measuring cup.
 */
namespace Baking
{
    public class MeasuringCup : MovableTool
    {
    }
}
