// Stand-in for UnityEngine's RectOffset (Unity engine, not available here).
using System;

namespace UnityEngine;

[Serializable]
public class RectOffset
{
    public int left, right, top;
    public RectOffset() { }
    public int horizontal => left + right;
}
