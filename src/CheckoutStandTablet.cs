/*
 * The tablet at the checkout stand; while it is in use it holds the player's input.
 */
using UnityEngine;

public class CheckoutStandTablet : MonoBehaviour
{
    public static bool Idle = true;
}
