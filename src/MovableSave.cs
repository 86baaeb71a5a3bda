/*
 * What a save keeps of a movable: its save id, where it stands and the slot it lies in. After a
 * load it finds the movable by its save id and puts it back.
 */
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public abstract class MovableSave : SavePack
{
    [JsonProperty] private int globalId;
    [JsonProperty] private int assetId;
    [JsonProperty] private int spawnPointId;
    [JsonProperty] private float[] position;
    [JsonProperty] private float[] rotation;

    public virtual MovableSave Set(IMovable movable)
    {
        globalId = movable.GlobalId;
        assetId = movable.AssetId;
        spawnPointId = movable.OwnerSpawnPoint != null ? movable.OwnerSpawnPoint.id : 0;
        Transform transform = movable.gameObject.transform;
        position = new[] { transform.position.x, transform.position.y, transform.position.z };
        rotation = new[] { transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w };
        return this;
    }

    /// <summary>Puts the saved movable back; null when it is no longer in the kitchen.</summary>
    public virtual IMovable AfterLoadMovable()
    {
        IMovable movable = Game.SaveLoadManager.Saveables.OfType<IMovable>().FirstOrDefault(x => x.GlobalId == globalId && x.AssetId == assetId);
        if (movable == null)
        {
            return null;
        }

        SpawnPoint spawnPoint = spawnPointId != 0 ? Object.FindObjectsOfType<SpawnPoint>().FirstOrDefault(x => x.id == spawnPointId) : null;
        if (spawnPoint != null && movable.OwnerSpawnPoint != spawnPoint)
        {
            movable.OwnerSpawnPoint?.UnregisterMovable(movable);
            movable.OnMoveEnd(spawnPoint, Vector3.zero);
            spawnPoint.RegisterMovable(movable, false, false, false, true);
        }

        movable.gameObject.transform.position = new Vector3(position[0], position[1], position[2]);
        movable.gameObject.transform.rotation = new Quaternion(rotation[0], rotation[1], rotation[2], rotation[3]);
        return movable;
    }

    public override void AfterLoad()
    {
        AfterLoadMovable();
    }
}
