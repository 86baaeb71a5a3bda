/*
 * The hover of the dough machine's mixer: its name.
 */
using CS.GUI;

namespace Pizza.GUI.Hovers
{
    public class MixerHover : GUIHoverNamePanel
    {
        public void Show(PizzaDoughMachineMixerContainer mixer)
        {
            ShowName("container_" + mixer.id);
        }
    }
}
