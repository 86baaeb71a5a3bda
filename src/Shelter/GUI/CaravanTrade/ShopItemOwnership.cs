namespace Shelter.GUI.CaravanTrade
{
    /// <summary>
    /// Where a line of the caravan trade window stands: in the caravan's shop or in the cart.
    /// </summary>
    public enum ShopItemOwnership
    {
        Shop,
        Cart,
    }
}
