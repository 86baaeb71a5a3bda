using UnityEngine;

namespace CS.Level
{
    /// <summary>
    /// The handle the player holds the mop by; hung on its wall slot, the stick looks at the slot's
    /// target.
    /// </summary>
    public class MopGrabberHand : MovableTool
    {
        public Mop mop;
        public Rigidbody rb;
        public MopStick mopStick;
    }
}
