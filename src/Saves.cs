using System.IO;
using UnityEngine;

/// <summary>
/// Where the game's saves are kept: each game mode has its own, since a save's packs belong to its mode's kitchen.
/// </summary>
public class Saves
{
    public string SavePath => Path.Combine(Application.persistentDataPath, "Saves", WIUtils.Singleton<GameManager>.Me.GameState.ToString());
}
