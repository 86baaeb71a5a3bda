/// <summary>
/// What earned the bakery its social reactions.
/// </summary>
public enum SocialReactionSource
{
    Photos
}
