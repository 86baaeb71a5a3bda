/*
 * One dough slot of a baking form: the form it belongs to and the cake baking in it.
 */
using CS.GUI;

namespace Baking
{
    public class BakingFormDoughSlot : Clickable
    {
        public MovableTool OwnerContainerBakingForm;
        public Cake CurrentCake;

        protected override void sendInfoToHoverWindow()
        {
            GUIKitchen.Me.hoverWindow.Show(this);
        }
    }
}
