// Stand-in for XInputDotNetPure's GamePad and PlayerIndex (the XInput .NET wrapper, not available here): a pad
// whose rumble motors do nothing.

namespace XInputDotNetPure
{
    public enum PlayerIndex { One = 0, Two = 1, Three = 2, Four = 3 }

    public static class GamePad
    {
        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor) { }
    }
}
