/*
 * The cake-covering tool.
 */
namespace Baking
{
    public class CakeCoveringDecorationTool : MovableTool
    {
    }
}
