/*
 * The hover of a cake: its name.
 */
using CS.GUI;

namespace Baking.GUI.Hovers
{
    public class CakeHover : GUIHoverNamePanel
    {
        public void Show(Cake cake)
        {
            ShowName("cake_" + cake.id);
        }
    }
}
