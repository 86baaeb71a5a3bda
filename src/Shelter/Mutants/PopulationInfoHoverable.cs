/*
 * The spot that tells, when hovered, how many mutants there are.
 */
namespace Shelter.Mutants
{
    public class PopulationInfoHoverable : Clickable
    {
        protected override void sendInfoToHoverWindow()
        {
            CS.GUI.GUIKitchen.Me.hoverWindow.Show(this);
        }
    }
}
