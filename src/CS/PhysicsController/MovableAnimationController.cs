using UnityEngine;

namespace CS.PhysicsController
{
    /// <summary>
    /// The animations a movable plays; movables make one on first access.
    /// </summary>
    public class MovableAnimationController : MonoBehaviour
    {
    }
}
