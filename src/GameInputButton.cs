/// <summary>
/// An input action bound to a mouse button.
/// </summary>
public class GameInputButton
{
    private readonly int mouseButton;

    public GameInputButton(int mouseButton)
    {
        this.mouseButton = mouseButton;
    }

    public bool GetButtonDown()
    {
        return UnityEngine.Input.GetMouseButtonDown(mouseButton);
    }
}
