/*
 * Small extension helpers shared by the game's scripts.
 */
namespace LanleTix
{
    public static class Extensions
    {
        /// <summary>True for a missing reference and for an engine object that has been destroyed.</summary>
        public static bool IsNull(this UnityEngine.Object obj)
        {
            return obj == null;
        }
    }
}
