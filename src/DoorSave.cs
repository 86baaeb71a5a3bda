/*
 * What a save keeps of a door: whether it is open and whether its wing is kinematic.
 */
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class DoorSave : SavePack
{
    [JsonProperty] private int id;
    [JsonProperty] private bool isOpened;
    [JsonProperty] private bool kinematic;

    public DoorSave Set(Door door)
    {
        id = door.id;
        isOpened = door.IsDoorOpened;
        kinematic = door.doorRigidbody != null && door.doorRigidbody.isKinematic;
        return this;
    }

    public override void AfterLoad()
    {
        Object.FindObjectsOfType<Door>().FirstOrDefault(x => x.id == id)?.AfterLoad(kinematic, isOpened);
    }
}
