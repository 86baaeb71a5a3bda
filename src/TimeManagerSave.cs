using System;

/// <summary>
/// The clock as saved: the hour and minute of the day.
/// </summary>
[Serializable]
public class TimeManagerSave
{
    public int Hours;
    public int Minutes;
}
