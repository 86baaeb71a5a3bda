// Stand-in for UnityEngine's AnimationCurve and Keyframe (Unity engine, not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine;

[Serializable]
public struct Keyframe
{
    public float time, value, inTangent, outTangent;
    public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
}

[Serializable]
public class AnimationCurve
{
    List<Keyframe> m_Keys = new List<Keyframe>();

    public AnimationCurve() { }
    public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

    public Keyframe[] keys
    {
        get => m_Keys.ToArray();
        set { m_Keys = new List<Keyframe>(value ?? new Keyframe[0]); m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }
    }

    // Piecewise cubic Hermite between keys, using their tangents (zero tangents give an ease).
    public float Evaluate(float time)
    {
        int n = m_Keys.Count;
        if (n == 0) return 0f;
        // Outside the keys the end values are held, as with Unity's default clamp; this stub has
        // no wrap modes or tangent weights.
        if (n == 1 || time <= m_Keys[0].time) return m_Keys[0].value;
        if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
        int i = 1;
        while (m_Keys[i].time < time) i++;
        Keyframe a = m_Keys[i - 1], b = m_Keys[i];
        float dt = b.time - a.time;
        if (dt <= 0f) return b.value;
        float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
        if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
        return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
             + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
    }
}
