/*
 * The shelf the rifle's ammunition is taken from.
 */
using CS.GUI;

namespace Shelter
{
    public class AmmoSpawner : Clickable
    {
        protected override void sendInfoToHoverWindow()
        {
            GUIKitchen.Me.hoverWindow.Show(this);
        }
    }
}
