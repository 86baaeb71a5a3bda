/*
 * The spot that tells, when hovered, how many mutants there are.
 */
namespace Shelter.Mutants
{
    public class PopulationInfoHoverable : Clickable
    {
    }
}
