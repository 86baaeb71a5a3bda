// Stand-in for UnityEngine.Rendering's ShadowCastingMode (Unity engine, not available here).

namespace UnityEngine.Rendering;

public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
