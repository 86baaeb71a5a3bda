/*
 * A movable that holds other movables (a bowl, a pot, the mixer's jug): its slots belong to it,
 * and what they take is listed in movables.
 */
using System.Collections.Generic;
using System.Linq;

public class Container : MovableTool
{
    public List<IMovable> movables = new List<IMovable>();

    /// <summary>The slot things are dropped into: the first of its slots.</summary>
    public SpawnPoint MainSpawnPoint => spawnPoints.Count > 0 ? spawnPoints[0] : null;

    /// <summary>The fluids and mixes it holds, which are no objects of their own.</summary>
    public List<ProductPartStats> virtualProductPartStats = new List<ProductPartStats>();

    public List<ProductPart> parts => movables.OfType<ProductPart>().ToList();
    public List<ProductPart> Parts => parts;

    /// <summary>What it holds, and what the containers in it hold.</summary>
    public List<IMovable> MovablesRecursive =>
        movables.SelectMany(m => m is Container c ? new[] { m }.Concat(c.MovablesRecursive) : new[] { m }).ToList();

    public bool IsAnyFluid => virtualProductPartStats.Count > 0;

    /// <summary>The product ID of the fluid it holds (of the one flavour in a mix); -1 for none.</summary>
    public int GetContainerFluidState()
    {
        if (!IsAnyFluid)
            return -1;
        ProductPartStats fluid = virtualProductPartStats[0];
        return fluid.takenFlavours.Count == 1 ? fluid.takenFlavours.Keys.First() : fluid.productID;
    }

    protected override void sendInfoToHoverWindow()
    {
        CS.GUI.GUIKitchen.Me.hoverWindow.Show(this);
    }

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
