/// <summary>
/// A log of firewood for the pizza oven.
/// </summary>
public class Firewood : MovableTool
{
}
