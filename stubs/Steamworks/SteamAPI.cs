// Stand-in for Steamworks.NET's SteamAPI (not available here): Steam is never running.

namespace Steamworks;

public static class SteamAPI
{
    public static bool Init() => false;
    public static bool IsSteamRunning() => false;
    public static void RunCallbacks() { }
    public static void Shutdown() { }
}
