// Stand-in for UnityEngine.Serialization's FormerlySerializedAs (Unity engine, not available here).
using System;

namespace UnityEngine.Serialization;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class FormerlySerializedAsAttribute : Attribute
{
    public string oldName { get; }
    public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
}
