/*
 * The hashtags tab of a product or figurine hover: the cake hover's tags view under the name these
 * hovers give it.
 */
namespace Baking.GUI.Hovers
{
    public class ProductHoverTagsView : CakeHoverTagsView
    {
    }
}
