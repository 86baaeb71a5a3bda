/// <summary>
/// Actions that the cooking school hands to the player one by one.
/// </summary>
public enum PlayerActionAbility
{
    RightClickTV,
    RightClickNotebook,
    PickUpTools,
}
