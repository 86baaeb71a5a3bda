using UnityEngine;

namespace Shelter.Farm
{
    /// <summary>
    /// A booster that a plant pot takes to cook its seedling on; it cooks for its given seconds.
    /// </summary>
    public class Booster : MonoBehaviour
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
