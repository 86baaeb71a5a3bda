/*
 * The player in the kitchen. Outside the cooking school every action is the player's; in school
 * only the ones taught so far.
 */
using System.Collections.Generic;
using CS.CookingSchool;
using UnityEngine;

public class Player : Singleton<Player>
{
    public List<PlayerActionAbility> schoolAbilities = new List<PlayerActionAbility>();

    /// <summary>The player stops running; this code has no running.</summary>
    public void ClearIsRuning()
    {
    }

    /// <summary>The slot in the player's hand.</summary>
    public PlayerHandSpawnPoint HandSpawnPoint;

    /// <summary>The order card or photo the player holds.</summary>
    public Page currentPage;

    public SpawnPoint MainSpawnPoint => HandSpawnPoint;

    /// <summary>What the player holds in the hand; nothing once that is destroyed.</summary>
    public IMovable ActiveMovable => HandSpawnPoint != null && HandSpawnPoint.spawn as Object != null ? HandSpawnPoint.spawn : null;

    public Container ActiveContainer => ActiveMovable as Container;

    /// <summary>The way the player looks, level with the floor.</summary>
    public Quaternion LookRotation => Quaternion.Euler(0f, (Camera.main != null ? Camera.main.transform : transform).eulerAngles.y, 0f);

    public void TakePage(Page page)
    {
        currentPage = page;
        page.transform.SetParent(HandSpawnPoint != null ? HandSpawnPoint.transform : transform, false);
    }

    /// <summary>Puts the held page back where it lies.</summary>
    public void DropPage()
    {
        Page page = currentPage;
        if (page == null)
        {
            return;
        }

        currentPage = null;
        page.OnDropStart();
        page.PutBack();
        page.OnDropEnd();
    }

    public bool HasAbilityForSchool(PlayerActionAbility ability)
    {
        return !CookSchoolManager.Active || schoolAbilities.Contains(ability);
    }
}
