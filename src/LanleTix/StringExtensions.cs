/*
 * Rich-text formatting of the game's strings.
 */
using UnityEngine;

namespace LanleTix
{
    public static class StringExtensions
    {
        public static string FormatColor(this string text, Color color)
        {
            return $"<color=#{ColorUtility.ToHtmlStringRGB(color)}>{text}</color>";
        }

        /// <summary>Colours the text with a colour given as hex digits, e.g. "DDAF58".</summary>
        public static string FormatColor(this string text, string hexColor)
        {
            return $"<color=#{hexColor}>{text}</color>";
        }

        public static string FormatUnderline(this string text)
        {
            return $"<u>{text}</u>";
        }
    }
}
