/// <summary>
/// The clock's events, raised as its units change.
/// </summary>
public enum TimeEventType
{
    NextSecond,
    NextMinute,
    NextHour,
    NextDay,
}
