/*
 * The player's standard kitchen actions, which can be locked as a whole.
 */
public class ActionsManager : Singleton<ActionsManager>
{
    public bool StandardActionsAreLocked;
}
