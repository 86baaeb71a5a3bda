namespace WIUtils
{
    /// <summary>
    /// The shared extension helpers under their WIUtils name; see LanleTix.Extensions.
    /// </summary>
    public static class Extensions
    {
        /// <summary>A random opaque colour.</summary>
        public static UnityEngine.Color32 GetRandomColor()
        {
            return new UnityEngine.Color32((byte)UnityEngine.Random.Range(0, 256), (byte)UnityEngine.Random.Range(0, 256), (byte)UnityEngine.Random.Range(0, 256), 255);
        }

        /// <summary>Whether two colours agree in red, green and blue, whatever their alpha.</summary>
        public static bool CompareRGB(this UnityEngine.Color32 color, UnityEngine.Color32 other)
        {
            return color.r == other.r && color.g == other.g && color.b == other.b;
        }

        /// <summary>A sprite showing the whole texture.</summary>
        public static UnityEngine.Sprite ToSprite(this UnityEngine.Texture2D texture)
        {
            return UnityEngine.Sprite.Create(texture, new UnityEngine.Rect(0f, 0f, texture.width, texture.height), new UnityEngine.Vector2(0.5f, 0.5f));
        }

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
