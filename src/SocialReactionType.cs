/// <summary>
/// A reaction that followers give a bakery's post.
/// </summary>
public enum SocialReactionType
{
    Like,
    Wow,
    Haha,
    Heart
}
