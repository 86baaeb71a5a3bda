/*
 * The kitchen's chaos tool; while it is active the game cannot be saved.
 */
namespace ChaosTool
{
    public class ChaosTool : Singleton<ChaosTool>
    {
        public static bool Active => Me != null && Me.isActiveAndEnabled;
    }
}
