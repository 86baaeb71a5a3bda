namespace WIUtils
{
    /// <summary>
    /// The shared extension helpers under their WIUtils name; see LanleTix.Extensions.
    /// </summary>
    public static class Extensions
    {
        public static bool IsNull(this UnityEngine.Object obj)
        {
            return LanleTix.Extensions.IsNull(obj);
        }

        /// <summary>Sets the body kinematic or not; a body made kinematic stops moving.</summary>
        public static void IsKinematicExtended(this UnityEngine.Rigidbody body, bool isKinematic)
        {
            if (body == null)
            {
                return;
            }

            body.isKinematic = isKinematic;
            if (isKinematic)
            {
                body.velocity = UnityEngine.Vector3.zero;
                body.angularVelocity = UnityEngine.Vector3.zero;
            }
        }
    }
}
