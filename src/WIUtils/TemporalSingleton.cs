using UnityEngine;

namespace WIUtils
{
    /// <summary>
    /// The game's scene-bound singleton under its WIUtils name; see LanleTix.TemporalSingleton.
    /// </summary>
    public class TemporalSingleton<T> : global::TemporalSingleton<T> where T : MonoBehaviour
    {
    }
}
