namespace Shelter
{
    /// <summary>
    /// The shelter's rifle; while the player holds it, clicks shoot rather than use things.
    /// </summary>
    public class Rifle : DummyMovable
    {
    }
}
