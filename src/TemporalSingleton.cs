using UnityEngine;

/// <summary>
/// The game's scene-bound singleton under its short name; see LanleTix.TemporalSingleton.
/// </summary>
public class TemporalSingleton<T> : LanleTix.TemporalSingleton<T> where T : MonoBehaviour
{
}
