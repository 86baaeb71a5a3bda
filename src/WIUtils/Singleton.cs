using UnityEngine;

namespace WIUtils
{
    /// <summary>
    /// The game's singleton under its WIUtils name; see LanleTix.Singleton.
    /// </summary>
    public class Singleton<T> : global::Singleton<T> where T : MonoBehaviour
    {
    }
}
