/// <summary>
/// The families of controller whose button icons the game knows.
/// </summary>
public enum InputLibrary
{
    KeyboardAndMouse,
    XOneController,
    DualShockController,
    Custom,
}
