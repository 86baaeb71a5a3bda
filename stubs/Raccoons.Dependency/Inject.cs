// Stand-in for the Raccoons.Dependency injection library, which is not available here: the game
// imports the namespace in a window that injects nothing.
namespace Raccoons.Dependency
{
    [System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
    public class InjectAttribute : System.Attribute
    {
    }
}
