/*
 * Finds the running kitchen's things by their type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObjectContainer
{
    public List<T> GetObjects<T>(bool includeInactive) where T : Object
    {
        return Object.FindObjectsOfType<T>(includeInactive).ToList();
    }
}
