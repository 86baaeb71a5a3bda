/*
 * The hover of the rifle: its name.
 */
using CS.GUI;

namespace Shelter.GUI.Hovers
{
    public class GUIHoverRifle : GUIHoverNamePanel
    {
        public void Show(Rifle rifle)
        {
            ShowName("tool_" + rifle.id);
        }
    }
}
