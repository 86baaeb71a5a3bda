/// <summary>
/// Perk with no logic of its own beyond the inherited unlock flag.
/// </summary>
public class Refund : BasicPerk
{
}
