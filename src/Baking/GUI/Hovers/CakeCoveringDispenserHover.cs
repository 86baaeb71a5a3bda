/*
 * The hover of the cake-covering dispenser: its name.
 */
using CS.GUI;

namespace Baking.GUI.Hovers
{
    public class CakeCoveringDispenserHover : GUIHoverNamePanel
    {
        public void Show(CakeCoveringDispenser dispenser)
        {
            ShowName("dummy_" + dispenser.id);
        }
    }
}
