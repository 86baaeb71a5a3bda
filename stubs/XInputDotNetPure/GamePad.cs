// Stand-in for XInputDotNetPure's GamePad and PlayerIndex (the XInput .NET wrapper, not available here): rumble
// requests are kept, per pad, for the host to read.
using System.Collections.Generic;

namespace XInputDotNetPure
{
    public enum PlayerIndex { One = 0, Two = 1, Three = 2, Four = 3 }

    public static class GamePad
    {
        static readonly Dictionary<PlayerIndex, (float left, float right)> s_Vibration = new Dictionary<PlayerIndex, (float, float)>();

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor) => s_Vibration[playerIndex] = (leftMotor, rightMotor);

        // ---- host side ----
        // The last motor speeds set for the pad (0, 0 if none), and a way back to the start.
        public static (float left, float right) GetVibration(PlayerIndex playerIndex) => s_Vibration.TryGetValue(playerIndex, out var v) ? v : (0f, 0f);
        public static void ResetState() => s_Vibration.Clear();
    }
}
