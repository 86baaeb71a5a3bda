/*
 * A spot that gives out a movable by its ID, as the shop bundle holds it.
 */
public class DummyMovableSpawner : Clickable
{
    public int DummyMovableToSpawnID;
}
