using UnityEngine;

/// <summary>Activity changes that pass over a missing object.</summary>
public static class GameObjectExtensions
{
    public static void SetActiveWithNullCheck(this GameObject gameObject, bool active)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(active);
        }
    }
}
