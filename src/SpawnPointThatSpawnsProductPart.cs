/// <summary>
/// A slot that makes product parts; it takes whatever is dropped on it.
/// </summary>
public class SpawnPointThatSpawnsProductPart : SpawnPoint
{
}
