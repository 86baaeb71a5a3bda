/*
 * One strategy of a context relation, known by its name.
 */
using UnityEngine;

public class ContextStrategies : ScriptableObject
{
    public string Name => name;
}
