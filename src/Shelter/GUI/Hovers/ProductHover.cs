/*
 * The shelter's product hover: the product hover of the pizza kitchen, under the name the hover
 * window gives it.
 */
namespace Shelter.GUI.Hovers
{
    public class ProductHover : Pizza.GUI.Hovers.ProductHover
    {
    }
}
