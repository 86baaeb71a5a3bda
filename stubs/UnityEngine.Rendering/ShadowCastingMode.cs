// Stand-in for UnityEngine.Rendering (Unity engine, not available here): the game imports it and
// uses nothing of it; it holds one empty marker type so that it exists.

namespace UnityEngine.Rendering;

public enum ShadowCastingMode { }
