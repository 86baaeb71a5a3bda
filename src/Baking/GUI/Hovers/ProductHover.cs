/*
 * The baking kitchen's product hover: the product hover of the pizza kitchen, under the name the
 * hover window gives it.
 */
namespace Baking.GUI.Hovers
{
    public class ProductHover : Pizza.GUI.Hovers.ProductHover
    {
    }
}
