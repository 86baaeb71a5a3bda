/// <summary>
/// The kinds of tip the game gives the player.
/// </summary>
public enum HintorialType
{
    Start,
    FirstCash,
    FirstFame,
    FirstPickProduct,
    FirstPickTool,
    RecipeStart,
    Notification,
    NotificationFamilyOrder,
    NotificationBroken,
    NotificationSocial,
    NotificationOrderCancelled,
    FirstFameLevel,
}
