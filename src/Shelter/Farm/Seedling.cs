using UnityEngine;

namespace Shelter.Farm
{
    /// <summary>
    /// The plant in a pot: it grows until grown, and a grown one left cooking turns into a monster.
    /// </summary>
    public class Seedling : MonoBehaviour
    {
        public enum SeedlingState
        {
            Growing,
            Grown,
            Monster,
        }

        public SeedlingState CurrentState { get; set; }
    }
}
