/*
 * A kitchen object with an id: stands, slots, switches and the tools the player carries. Its
 * slots (spawnPoints) belong to it, it is listed with the kitchen's tools by its id, and a tool
 * that keeps a state registers for saving.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tool : Clickable, IOwnerable
{
    [Header("Tool")]
    public int id;
    public List<SpawnPoint> spawnPoints = new List<SpawnPoint>();

    public Tool Owner { get; set; }

    /// <summary>Set while something lies in it (a slot) or it is in use.</summary>
    public bool IsBusy { get; set; }

    public bool ClickAllowed { get; set; } = true;

    public override void Awake()
    {
        base.Awake();
        foreach (SpawnPoint spawnPoint in spawnPoints)
        {
            if (spawnPoint != null)
            {
                spawnPoint.Owner = this;
            }
        }

        Game.KitchenServices?.Tools.RegisterNonZeroTool(this);
        if (this is ISaveable saveable)
        {
            Game.SaveLoadManager.RegisterToSave(saveable);
        }
    }

    /// <summary>Called when the tool is made in the kitchen at the slot (null: where it stands).</summary>
    public virtual void OnCreate(SpawnPoint where)
    {
    }
}
