/*
 * Photo mode's effects; photo mode cannot be entered while it is blocked.
 */
public class PhotoModeEffects : Singleton<PhotoModeEffects>
{
    public bool BlockPhotomode;
    public bool PhotoModeEnabled;
}
