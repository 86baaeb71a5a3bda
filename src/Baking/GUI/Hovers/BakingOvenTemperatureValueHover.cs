/*
 * The hover of the baking oven's temperature knob: its name.
 */
using CS.GUI;

namespace Baking.GUI.Hovers
{
    public class BakingOvenTemperatureValueHover : GUIHoverNamePanel
    {
        public void Show(BakingOvenTemperatureInteractable knob)
        {
            ShowName("dummy_" + knob.id);
        }
    }
}
