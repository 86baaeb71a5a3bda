/*
 * The checkout stand where customers pay; while it is active the player stands at it.
 */
public class CheckoutStand : Singleton<CheckoutStand>
{
    public bool isActive;

    /// <summary>Whether a customer is paying right now.</summary>
    public bool DuringCheckout;
}
