/*
 * Finds the running kitchen's objects by type, hidden ones too.
 */
using UnityEngine;

public class ObjectContainer
{
    public T GetObject<T>() where T : Object
    {
        return Object.FindObjectOfType<T>(true);
    }
}
