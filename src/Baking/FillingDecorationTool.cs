/*
 * The filling tool.
 */
namespace Baking
{
    public class FillingDecorationTool : MovableTool
    {
    }
}
