/*
 * The hover of a stack of plates: its name.
 */
using CS.GUI;

namespace Shelter.GUI.Hovers
{
    public class GUIHoverPlateStack : GUIHoverNamePanel
    {
        public void Show(Stack stack)
        {
            ShowName("container_" + stack.idToCreate);
        }
    }
}
