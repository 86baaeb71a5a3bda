/*
 * The hover of the pizza oven: its name.
 */
using CS.GUI;

namespace Pizza.GUI.Hovers
{
    public class OvenHover : GUIHoverNamePanel
    {
        public void Show(PizzaOvenStand oven)
        {
            ShowName("DLC_Pizza_oven");
        }
    }
}
