/*
 * A stack of containers (plates, bowls) the player buys one from: the container ID it gives and
 * the price of one.
 */
using CS.GUI;
using UnityEngine;

public class Stack : Clickable, ICost
{
    public int idToCreate;
    [SerializeField] private float cost;

    public float Cost => cost;

    protected override void sendInfoToHoverWindow()
    {
        GUIKitchen.Me.hoverWindow.Show(this);
    }
}
