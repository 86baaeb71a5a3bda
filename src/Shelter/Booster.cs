using UnityEngine;

namespace Shelter
{
    /// <summary>
    /// A booster that a plant pot takes to cook its seedling on; it cooks for its given seconds.
    /// </summary>
    public class Booster : DummyMovable
    {
        public enum Types
        {
            C60,
        }

        [SerializeField] private Types type;
        [SerializeField] private float cookingSeconds = 10f;

        public Types CurrentType => type;

        public float CookingSeconds => cookingSeconds;
    }
}
