using System.IO;
using UnityEngine;

/// <summary>
/// Where the game's saves are kept.
/// </summary>
public class Saves
{
    public string SavePath => Path.Combine(Application.persistentDataPath, "Saves");
}
