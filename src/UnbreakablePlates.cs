/// <summary>
/// Perk defining nothing beyond the unlock state from BasicPerk.
/// </summary>
public class UnbreakablePlates : BasicPerk
{
}
