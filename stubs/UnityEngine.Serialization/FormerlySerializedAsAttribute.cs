// Stand-in for UnityEngine.Serialization (Unity engine, not available here): the game imports it and
// applies nothing of it; it holds one empty marker type so that it exists.

namespace UnityEngine.Serialization;

public sealed class FormerlySerializedAsAttribute : System.Attribute
{
}
