/*
 * A paper card in the kitchen (an order, a photo): the player takes it in the hand with a click
 * and puts it back where it lay.
 */
using UnityEngine;

public class Page : Clickable
{
    private Transform home;
    private Vector3 homePosition;
    private Quaternion homeRotation;

    public override void Awake()
    {
        base.Awake();
        home = transform.parent;
        homePosition = transform.localPosition;
        homeRotation = transform.localRotation;
    }

    public virtual void Update()
    {
    }

    public override void OnLeftClick()
    {
        base.OnLeftClick();
        if (Player.Me.currentPage == null)
        {
            Player.Me.TakePage(this);
        }
    }

    public virtual void OnDropStart()
    {
    }

    public virtual void OnDropEnd()
    {
    }

    /// <summary>Lays the page back where it lay at the start.</summary>
    public void PutBack()
    {
        transform.SetParent(home, false);
        transform.localPosition = homePosition;
        transform.localRotation = homeRotation;
    }
}
