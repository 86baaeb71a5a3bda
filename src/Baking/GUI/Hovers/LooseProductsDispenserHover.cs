/*
 * The hover of the loose-products dispenser: its name.
 */
using CS.GUI;

namespace Baking.GUI.Hovers
{
    public class LooseProductsDispenserHover : GUIHoverNamePanel
    {
        public void Show(LooseProductsDispenser dispenser)
        {
            ShowName("dummy_" + dispenser.id);
        }
    }
}
