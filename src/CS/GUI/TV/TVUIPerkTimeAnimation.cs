using UnityEngine;

namespace CS.GUI.TV
{
    /// <summary>
    /// The animation an order icon plays when a perk gives the order more time.
    /// </summary>
    public class TVUIPerkTimeAnimation : MonoBehaviour
    {
    }
}
