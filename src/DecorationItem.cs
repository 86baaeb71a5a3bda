/*
 * A decoration figurine the player places on a cake: its icon.
 */
using CS.GUI;
using UnityEngine;

public class DecorationItem : DummyMovable
{
    [SerializeField] private Sprite itemIcon;

    public int ID => id;
    public Sprite Icon => itemIcon;

    protected override void sendInfoToHoverWindow()
    {
        GUIKitchen.Me.hoverWindow.Show(this);
    }
}
