using UnityEngine;

/// <summary>
/// A kitchen object that can be damaged and destroyed.
/// </summary>
public abstract class DestructibleBase : MonoBehaviour
{
    public enum States
    {
        Intact,
        Damaged,
        Destroyed,
    }
}
