/*
 * What a held thing and a target do together: the strategies that run while the relation holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContextRelation : ScriptableObject
{
    public List<ContextStrategies> UpdateStrategies = new List<ContextStrategies>();
}
