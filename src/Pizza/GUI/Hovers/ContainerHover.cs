/*
 * The pizza kitchen's container hover, with its product and mass pairs: the container hover of
 * the baking kitchen, under the name the hover window and the shelter's hover give it.
 */
namespace Pizza.GUI.Hovers
{
    public class ContainerHover : Baking.GUI.Hovers.ContainerHover
    {
    }
}
