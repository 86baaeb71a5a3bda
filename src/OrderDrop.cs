/// <summary>
/// Clicking it makes the player drop the held page when that page is an Order or OrderPhoto.
/// </summary>
public class OrderDrop : Clickable
{
    public override void OnLeftClick()
    {
        base.OnLeftClick();

        if (Player.Me.currentPage is Order || Player.Me.currentPage is OrderPhoto)
        {
            Player.Me.DropPage();
        }

    }
}
