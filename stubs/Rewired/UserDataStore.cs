// Stand-in for Rewired's user data store, UserDataStore_PlayerPrefs (the Rewired input library, not available here).
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace Rewired.Data;

// Each controller's maps, in the XML form of Maps.cs inside <ControllerMaps>, under the PlayerPrefs key
// "Rewired.Player0.Keyboard", ".Mouse" or ".Joystick.<hardwareTypeGuid>".
public class UserDataStore
{
    internal UserDataStore() { }

    public void Save()
    {
        var maps = ReInput.players.GetPlayer(0).controllers.maps;
        foreach (var c in ReInput.AllControllers)
            PlayerPrefs.SetString(Key(c), new XElement("ControllerMaps", maps.GetMaps(c).Select(m => m.ToXml())).ToString());
    }

    // Adds the saved maps of every connected controller (each replaces the map of the same category and layout).
    public void Load()
    {
        foreach (var c in ReInput.AllControllers.ToArray()) LoadControllerMaps(c);
    }

    internal void LoadControllerMaps(Controller c)
    {
        if (!PlayerPrefs.HasKey(Key(c))) return;
        var maps = ReInput.players.GetPlayer(0).controllers.maps;
        try
        {
            foreach (var x in XElement.Parse(PlayerPrefs.GetString(Key(c))).Elements())
                maps.Put(ControllerMap.FromXml(x, c));
        }
        catch (Exception e) { Debug.LogError("Rewired: could not load the saved maps of " + c.name + ": " + e.Message); }
    }

    static string Key(Controller c) => "Rewired.Player0." + c.type + (c is Joystick ? "." + c.hardwareTypeGuid : "");
}
