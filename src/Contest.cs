/// <summary>
/// A cooking contest that the events manager can offer for a day.
/// </summary>
public class Contest
{
}
