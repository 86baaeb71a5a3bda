/*
 * Something the player buys, with its base price.
 */
public interface ICost
{
    float Cost { get; }
}
