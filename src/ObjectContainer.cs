/*
 * Finds the running kitchen's objects by type, hidden ones too.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObjectContainer
{
    public T GetObject<T>() where T : Object
    {
        return Object.FindObjectOfType<T>(true);
    }

    public List<T> GetObjects<T>(bool includeInactive) where T : Object
    {
        return Object.FindObjectsOfType<T>(includeInactive).ToList();
    }
}
