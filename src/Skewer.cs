/*
 * A skewer: the product parts pushed onto it.
 */
using System.Collections.Generic;

public class Skewer : MovableTool
{
    public List<ProductPart> AttachedProducts { get; } = new List<ProductPart>();
}
