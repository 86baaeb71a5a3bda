/*
 * A lure that draws the mutants.
 */
namespace Shelter.Mutants
{
    public class MutantsLure : DummyMovable
    {
    }
}
