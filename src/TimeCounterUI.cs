/*
 * Writes a span of time for the time counters.
 */
using System.Collections.Generic;

public static class TimeCounterUI
{
    private static readonly string[] ShortUnits = { "d", "h", "m", "s" };
    private static readonly string[] LongUnits = { " days", " h", " min", " s" };

    /// <summary>
    /// Digital: hours (with the days in them), minutes and, when shown, seconds as a clock.
    /// Otherwise each unit that is not zero, with its unit name; a zero span shows the smallest
    /// unit. The values are bold when asked.
    /// </summary>
    public static string GetTimeText(int days, int hours, int minutes, int seconds, bool showSeconds, TimeTextFormat timeFormat, TimeTextFormat suffixFormat, bool boldValue)
    {
        string Value(string value) => boldValue ? "<b>" + value + "</b>" : value;

        if (timeFormat == TimeTextFormat.Digital)
        {
            string clock = Value((days * 24 + hours).ToString("00")) + ":" + Value(minutes.ToString("00"));
            return showSeconds ? clock + ":" + Value(seconds.ToString("00")) : clock;
        }

        string[] units = suffixFormat == TimeTextFormat.Long ? LongUnits : ShortUnits;
        int[] values = { days, hours, minutes, seconds };
        int count = showSeconds ? 4 : 3;
        var parts = new List<string>();
        for (int i = 0; i < count; i++)
        {
            if (values[i] != 0)
            {
                parts.Add(Value(values[i].ToString()) + units[i]);
            }
        }

        return parts.Count > 0 ? string.Join(" ", parts) : Value("0") + units[count - 1];
    }
}
