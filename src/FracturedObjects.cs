using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The pieces of broken objects lying in the kitchen.
/// </summary>
public class FracturedObjects
{
    public List<GameObject> Pieces { get; } = new List<GameObject>();

    public int FracturedObjectsCount => Pieces.Count(p => p != null);

    public void DestroyAllFracturedObject()
    {
        foreach (GameObject piece in Pieces)
        {
            if (piece != null)
            {
                Object.Destroy(piece);
            }
        }

        Pieces.Clear();
    }
}
