/*
 * An asset that pairs a controller type with a dictionary from key names to sprite packs. Unity
 * does not serialize Dictionary, so the dictionary is rebuilt from a serialized InputIcon list.
 */
using System.Collections.Generic;
using UnityEngine;

using Rewired;

[CreateAssetMenu(fileName = "InputIcons", menuName = "CS/InputIcons", order = 105)]
public class InputIcons : ScriptableObject
{
    /// <summary>
    /// ControllerType
    /// </summary>
    public ControllerType controlType;
    /// <summary>
	/// Contains the icons of the input
    /// </summary>
    public InputIconsDictionary inputIcons;
}

// DICTIONARIES
[System.Serializable]
public class InputIconsDictionary : Dictionary<string, InputSpritePack>, ISerializationCallbackReceiver
{
    [SerializeField] private List<InputIcon> inputIcons = default;

    public void OnAfterDeserialize()
    {
        // Duplicate key names leave the dictionary smaller than the list, so such an asset is
        // rebuilt on every load.
        if (inputIcons.Count != this.Count)
            OnBeforeSerialize();
    }

    public void OnBeforeSerialize()
    {
        // Clearing first makes the dictionary mirror the list exactly, and the first entry for
        // each keyName wins.
        Clear();

        if (inputIcons == null)
            inputIcons = new List<InputIcon>();

        for (int i = 0; i < inputIcons.Count; i++)
        {
            if (!this.ContainsKey(inputIcons[i].keyName))
                this.Add(inputIcons[i].keyName, inputIcons[i].keyIcon);
        }
    }
}
