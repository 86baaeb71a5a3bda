/*
 * A frosting container.
 */
namespace Baking
{
    public class FrostingContainer : Container
    {
    }
}
