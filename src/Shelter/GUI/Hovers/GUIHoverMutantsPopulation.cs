/*
 * The hover of the mutants' population: its name.
 */
using CS.GUI;

namespace Shelter.GUI.Hovers
{
    public class GUIHoverMutantsPopulation : GUIHoverNamePanel
    {
        public void Show()
        {
            ShowName("shelter_mutants_population");
        }
    }
}
