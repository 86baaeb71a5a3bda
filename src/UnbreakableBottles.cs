/// <summary>
/// Perk with only the inherited unlock state and events, and no code of its own.
/// </summary>
public class UnbreakableBottles : BasicPerk
{
}
