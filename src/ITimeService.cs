/*
 * A game mode's clock, as the screens that show time are handed it.
 */
public interface ITimeService
{
}
