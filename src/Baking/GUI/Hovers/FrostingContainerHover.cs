/*
 * The hover of a frosting container: its name.
 */
using CS.GUI;

namespace Baking.GUI.Hovers
{
    public class FrostingContainerHover : GUIHoverNamePanel
    {
        public void Show(FrostingContainer frosting)
        {
            ShowName("container_" + frosting.id);
        }
    }
}
