namespace Shelter
{
    /// <summary>
    /// The rack the rifle is put on; while the player holds the rifle it is the only slot it goes to.
    /// </summary>
    public class WeaponHolder : SpawnPoint
    {
    }
}
