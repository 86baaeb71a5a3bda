/// <summary>
/// A door that can be broken; a broken door no longer holds the drawers behind it.
/// </summary>
public class DoorDestruction : DestructibleBase
{
    public bool Broken;
}
