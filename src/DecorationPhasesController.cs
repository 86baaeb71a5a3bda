/*
 * The baking kitchen's panel that walks the player through a cake's decoration phases; the photo
 * camera puts it away.
 */
using UnityEngine;

public class DecorationPhasesController : MonoBehaviour
{
    public void ForceHide()
    {
        gameObject.SetActive(false);
    }
}
