/*
 * Spawn point that forwards registrations through a MovableRegistered event and, unless
 * keepSpawnWhenRegister is set, forgets the registered item right away.
 */
using System;
using UnityEngine;

public class DummySpawnPoint : SpawnPoint
{
    [SerializeField]
    bool keepSpawnWhenRegister;

    bool KeepSpawnWhenRegister => keepSpawnWhenRegister;

    public event Action<IMovable> MovableRegistered;

    public override void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
    {
        base.RegisterMovable(toRegister, copy, pay, playSound, fromSave);
        spawn = KeepSpawnWhenRegister ? spawn : null;

        if (MovableRegistered != null)
        {
            MovableRegistered(toRegister);
        }
    }

    public override void OnLeftClick()
    {
        // Acts only when the player's main spawn point holds something, which is dropped onto this
        // point before the base click runs.
        var playerActiveMovable = Player.Me.MainSpawnPoint.spawn;
        if (playerActiveMovable != null)
        {
            playerActiveMovable.OnDrop(this);

            base.OnLeftClick();
        }

    }
}
