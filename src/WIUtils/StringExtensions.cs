namespace WIUtils
{
    /// <summary>
    /// The string helpers under their WIUtils name; see LanleTix.StringExtensions.
    /// </summary>
    public static class StringExtensions
    {
        public static string FormatColor(this string text, UnityEngine.Color color)
        {
            return LanleTix.StringExtensions.FormatColor(text, color);
        }
    }
}
