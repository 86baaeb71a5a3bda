/*
 * The topping tool.
 */
namespace Baking
{
    public class ToppingDecorationTool : MovableTool
    {
    }
}
