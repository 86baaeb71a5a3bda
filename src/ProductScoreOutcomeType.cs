/// <summary>
/// How one scored part of a product came out.
/// </summary>
public enum ProductScoreOutcomeType
{
    Perfect,
    Good,
    Bad,
    Missing,
    Unwanted,
}
