/*
 * The hover of the pipette: its name, shown on its own or added beside the container or product
 * it is pointed at.
 */
using CS.GUI;
using UnityEngine;

namespace Shelter.GUI.Hovers
{
    public class GUIPipetteHover : GUIHoverNamePanel
    {
        public void Show(Pipette pipette)
        {
            ShowName("container_" + pipette.id);
        }

        public void ShowAdditive(Pipette pipette, Transform target)
        {
            ShowName("container_" + pipette.id);
        }
    }
}
