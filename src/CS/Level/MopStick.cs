using UnityEngine;

namespace CS.Level
{
    /// <summary>
    /// The mop's stick, which turns toward its look-at target.
    /// </summary>
    public class MopStick : MonoBehaviour
    {
        public GameObject lookAtTarget;

        private void Update()
        {
            if (lookAtTarget != null)
            {
                transform.LookAt(lookAtTarget.transform);
            }
        }
    }
}
