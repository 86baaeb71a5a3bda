/*
 * An asset that maps action names to category names. Unity does not serialize Dictionary, so the
 * dictionary is rebuilt from a serialized list of ActionMapCategory entries around each
 * serialization pass.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ActionsMapsDictionary", menuName = "CS/AMD", order = 97)]
public class ActionsMapsDictionary : ScriptableObject
{
    [SerializeField] ActionMapDictionary actionMapsDictionary = default;
    public ActionMapDictionary ActionMaps => actionMapsDictionary;
}

[System.Serializable]
public class ActionMapDictionary : Dictionary<string, string>, ISerializationCallbackReceiver
{
    [SerializeField] List<ActionMapCategory> list = default;

    public void OnAfterDeserialize()
    {
        // The dictionary is cleared and rebuilt from the list, so it holds what the list holds.
        this.Clear();
        OnBeforeSerialize();
    }

    public void OnBeforeSerialize()
    {
        if (list == null)
            list = new List<ActionMapCategory>();

        // Entries are only ever added here, so the first entry for a duplicate action name wins.
        for(int i = 0; i < list.Count; i++)
        {
            if (!this.ContainsKey(list[i].ActionName))
                this.Add(list[i].ActionName, list[i].CategoryName);
        }
    }
}
