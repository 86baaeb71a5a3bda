/*
 * A singleton that lives only as long as the scene that holds it (the kitchen's managers).
 */
using UnityEngine;

namespace LanleTix
{
    public class TemporalSingleton<T> : Singleton<T> where T : MonoBehaviour
    {
    }
}
