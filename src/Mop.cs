/*
 * The kitchen's mop; while the player works with it, other quick moves wait.
 */
using UnityEngine;

public class Mop : MonoBehaviour
{
    public static bool IsActive;

    /// <summary>Tells this mop apart in saves.</summary>
    public int mopId;
    public Rigidbody rb;
    public CS.Level.MopGrabberHand grabberHand;
}
