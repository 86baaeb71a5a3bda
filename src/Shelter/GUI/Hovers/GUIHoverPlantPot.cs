/*
 * The hover of a plant pot: its name.
 */
using CS.GUI;

namespace Shelter.GUI.Hovers
{
    public class GUIHoverPlantPot : GUIHoverNamePanel
    {
        public void Show(Shelter.Farm.PlantPot pot)
        {
            ShowName("shelter_plantPot");
        }
    }
}
