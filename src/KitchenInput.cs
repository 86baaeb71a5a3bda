/*
 * What the player may do in the kitchen right now: click on things and move about. The photo
 * camera, when the kitchen has one, takes over the view while it is on.
 */
using UnityEngine;

public class KitchenInput : MonoBehaviour
{
    public bool PlayerMovementEnabled = true;
    public PhotoCamera PhotoCamera;

    public bool ClickEnabled { get; private set; } = true;

    public void DisableClick()
    {
        ClickEnabled = false;
    }

    public void EnableClick()
    {
        ClickEnabled = true;
    }
}
