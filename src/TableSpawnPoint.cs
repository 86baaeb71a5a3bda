/// <summary>
/// A slot on a table top; what is put there faces the way the player looks.
/// </summary>
public class TableSpawnPoint : SpawnPoint
{
}
