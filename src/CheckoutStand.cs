/*
 * The checkout stand where customers pay; while it is active the player stands at it.
 */
public class CheckoutStand : Singleton<CheckoutStand>
{
    public bool isActive;
}
