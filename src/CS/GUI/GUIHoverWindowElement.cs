/*
 * A product row of a hover list, as the shelter panels name it: the container hover's row.
 */
namespace CS.GUI
{
    public class GUIHoverWindowElement : Baking.GUI.Hovers.ContainerHoverElement
    {
    }
}
