/*
 * A movable that holds other movables (a bowl, a pot, the mixer's jug): its slots belong to it,
 * and what they take is listed in movables.
 */
using System.Collections.Generic;

public class Container : MovableTool
{
    public List<IMovable> movables = new List<IMovable>();

    /// <summary>The slot things are dropped into: the first of its slots.</summary>
    public SpawnPoint MainSpawnPoint => spawnPoints.Count > 0 ? spawnPoints[0] : null;

    public override void Awake()
    {
        base.Awake();
        foreach (SpawnPoint spawnPoint in spawnPoints)
        {
            spawnPoint.MovableRegistered += movable => { if (!movables.Contains(movable)) movables.Add(movable); };
            spawnPoint.MovableUnregistered += movable => movables.Remove(movable);
        }
    }
}
