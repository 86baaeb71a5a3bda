namespace WIUtils
{
    /// <summary>
    /// The shared extension helpers under their WIUtils name; see LanleTix.Extensions.
    /// </summary>
    public static class Extensions
    {
        public static bool IsNull(this UnityEngine.Object obj)
        {
            return LanleTix.Extensions.IsNull(obj);
        }
    }
}
