/*
 * A stand in the kitchen (a counter, a mixer) whose slots hold what the player puts there. It
 * lists the containers, products, parts and tools lying on it and the last thing put down.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkStand : Tool
{
    [Header("WorkStand")]
    public bool Disabled;

    public IMovable ActiveMovable { get; set; }

    public List<Container> Containers { get; } = new List<Container>();
    public List<Product> Products { get; } = new List<Product>();
    public List<ProductPart> Parts { get; } = new List<ProductPart>();
    public List<Tool> Tools { get; } = new List<Tool>();

    public virtual void RegisterContainer(Container container) => Containers.Add(container);

    public virtual void UnregisterContainer(Container container) => Containers.Remove(container);

    public virtual void RegisterProduct(Product product, bool pay) => Products.Add(product);

    public virtual void UnregisterProduct(Product product) => Products.Remove(product);

    public virtual void RegisterPart(ProductPart part, bool pay) => Parts.Add(part);

    public virtual void UnregisterPart(ProductPart part) => Parts.Remove(part);

    public virtual void RegisterTool(Tool tool) => Tools.Add(tool);

    public virtual void UnregisterTool(Tool tool) => Tools.Remove(tool);
}
