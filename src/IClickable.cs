/// <summary>
/// A thing in the kitchen that reacts to the player's left click.
/// </summary>
public interface IClickable
{
    void OnLeftClick();
}
