/// <summary>
/// The bakery's standing among its followers, which rises with the points its social reactions
/// bring; the photo of the day's rewards depend on it.
/// </summary>
public enum BakeryRankingTier
{
    Local,
    Known,
    Popular,
    Famous
}
