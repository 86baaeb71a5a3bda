/*
 * The hover of the cutting machine: its name.
 */
using CS.GUI;

namespace Pizza.GUI.Hovers
{
    public class CutterHover : GUIHoverNamePanel
    {
        public void Show(CutterMachine cutter)
        {
            ShowName("dummy_" + cutter.id);
        }
    }
}
