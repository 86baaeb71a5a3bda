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

        public static string FormatUnderline(this string text)
        {
            return $"<u>{text}</u>";
        }
    }
}
