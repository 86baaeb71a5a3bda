/*
 * The special-action button read by name, as the measuring cup's hover reads it: pressed this
 * frame, with its hint shown under the given text.
 */
public static class SpecialAction
{
    public static bool GetButtonDown(string labelLocID)
    {
        return Game.Input.SpecialAction.GetButtonDown(true, labelLocID);
    }
}
