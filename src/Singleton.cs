using UnityEngine;

/// <summary>
/// The game's singleton under its short name; see LanleTix.Singleton.
/// </summary>
public class Singleton<T> : LanleTix.Singleton<T> where T : MonoBehaviour
{
}
