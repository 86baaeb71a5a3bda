// Stand-in for the Steamworks.NET namespace (not available here): the game imports it and calls
// nothing of it; it holds one empty marker type so that it exists.

namespace Steamworks;

public static class SteamAPI
{
}
