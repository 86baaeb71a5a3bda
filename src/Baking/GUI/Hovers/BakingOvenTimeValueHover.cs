/*
 * The hover of the baking oven's timer knob: its name.
 */
using CS.GUI;

namespace Baking.GUI.Hovers
{
    public class BakingOvenTimeValueHover : GUIHoverNamePanel
    {
        public void Show(BakingOvenTimerInteractable knob)
        {
            ShowName("dummy_" + knob.id);
        }
    }
}
