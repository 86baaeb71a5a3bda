/*
 * The player's input actions as the kitchen reads them.
 */
public class GameInput
{
    public GameInputButton RightClick { get; } = new GameInputButton(1);
}
