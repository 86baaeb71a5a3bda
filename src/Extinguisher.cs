/*
 * The fire extinguisher: it sprays while the player holds it and keeps the left button down.
 */
using UnityEngine;

public class Extinguisher : MovableTool
{
    public bool Active { get; private set; }

    public override void Update()
    {
        base.Update();
        Active = Player.Me.ActiveMovable != null && Player.Me.ActiveMovable.gameObject == gameObject && Game.Input.LeftClick.GetButton();
    }
}
