/*
 * How the shelter's screens write cash and orders: gains green, losses red, changes signed.
 */
using System.Collections.Generic;
using System.Linq;

namespace Shelter.GUI
{
    public static class ShelterPresentationUtils
    {
        public static string FormatCashColored(float cash)
        {
            return Colored(cash, (cash < 0 ? "-" : "") + $"${System.Math.Abs(cash):0.00}");
        }

        public static string FormatCashChangeColored(float cash)
        {
            return Colored(cash, (cash < 0 ? "-" : "+") + $"${System.Math.Abs(cash):0.00}");
        }

        /// <summary>Each dish asked for as "amount x name", a line each or on one line.</summary>
        public static string FormatOrderRequirement(List<FactionOrderRequirement> requirements, bool multiline)
        {
            return string.Join(multiline ? "\n" : ", ", requirements.Select(r => $"{r.Amount}x {Localization.Get("recipe_" + r.RecipeID)}"));
        }

        private static string Colored(float cash, string text)
        {
            return $"<color={(cash < 0 ? "red" : "green")}>{text}</color>";
        }
    }
}
