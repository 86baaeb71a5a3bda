/// <summary>
/// Perk with no logic of its own, only BasicPerk's unlock state.
/// </summary>
public class LongRange : BasicPerk
{
}
