/// <summary>
/// A hook a tool hangs on by its hook point.
/// </summary>
public class HookSpawnPoint : SpawnPoint
{
}
