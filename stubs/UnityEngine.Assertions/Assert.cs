// Stand-in for UnityEngine.Assertions (Unity engine, not available here): the game imports it and
// calls nothing of it; it holds one empty marker type so that it exists.

namespace UnityEngine.Assertions;

public static class Assert
{
}
