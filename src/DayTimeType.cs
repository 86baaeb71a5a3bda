/// <summary>
/// The phases of a kitchen day, in their order.
/// </summary>
public enum DayTimeType
{
    Preparation,
    Serve,
    Clean,
    EndDay,
}
