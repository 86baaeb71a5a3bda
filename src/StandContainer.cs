/*
 * A container fixed to a stand; its hover stays while the player points away.
 */
public class StandContainer : Container
{
}
