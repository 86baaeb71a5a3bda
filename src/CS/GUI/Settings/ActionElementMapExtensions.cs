using Rewired;

namespace CS.GUI.Settings
{
    /// <summary>
    /// Which bindings a row of the key-binding page shows.
    /// </summary>
    public static class ActionElementMapExtensions
    {
        /// <summary>
        /// A full-range row shows a binding of the whole axis or of a button; a half-axis row shows
        /// the binding that pushes the action that way.
        /// </summary>
        public static bool ShowInField(this ActionElementMap map, AxisRange rowRange)
        {
            if (rowRange == AxisRange.Full)
            {
                return map.axisRange == AxisRange.Full || map.elementType == ControllerElementType.Button && map.axisContribution == Pole.Positive;
            }

            return map.axisContribution == (rowRange == AxisRange.Positive ? Pole.Positive : Pole.Negative) && map.axisRange != AxisRange.Full;
        }
    }
}
