/*
 * The hover of the baking oven: its name.
 */
using CS.GUI;

namespace Baking.GUI.Hovers
{
    public class BakingOvenHover : GUIHoverNamePanel
    {
        public void Show(BakingOvenController oven)
        {
            ShowName("dummy_" + oven.id);
        }
    }
}
