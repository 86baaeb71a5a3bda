/*
 * What a save keeps of a drawer: whether it is out. A drawer saved open slides out again, quietly.
 */
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class DrawerSave : SavePack
{
    [JsonProperty] private int id;
    [JsonProperty] private bool isOpen;

    public DrawerSave Set(Drawer drawer)
    {
        id = drawer.id;
        isOpen = drawer.IsDrawerOpen;
        return this;
    }

    public override void AfterLoad()
    {
        Drawer drawer = Object.FindObjectsOfType<Drawer>().FirstOrDefault(x => x.id == id);
        if (drawer != null && isOpen && !drawer.IsDrawerOpen)
        {
            drawer.Open(true);
        }
    }
}
