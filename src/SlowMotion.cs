/// <summary>
/// Perk carrying only the unlock state it inherits from BasicPerk.
/// </summary>
public class SlowMotion : BasicPerk
{
}
