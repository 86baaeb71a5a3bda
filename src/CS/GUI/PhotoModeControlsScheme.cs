/*
 * The controls a photo mode hint belongs to: those of every controller, keyboard and mouse, or pad.
 */
namespace CS.GUI
{
    public enum PhotoModeControlsScheme
    {
        Common,
        Keyboard,
        Joystick
    }
}
