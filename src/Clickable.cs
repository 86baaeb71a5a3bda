/*
 * Anything in the kitchen the player can point at and click. The kitchen input tells it when the
 * pointer comes and goes (OnHover) and passes on the left click; the hover window shows its info a
 * moment after the pointer arrives.
 */
using System.Collections;
using CS.GUI;
using Shelter;
using UnityEngine;

public class Clickable : MonoBehaviour, IClickable
{
    /// <summary>Set by DisplayOnHover's callers while the pointer stays on this thing.</summary>
    protected bool shouldDisplayOnHover;

    /// <summary>The kitchen input, under the name the kitchen's things read it by.</summary>
    protected static KitchenInput KitchenInput => Game.KitchenServices.KitchenInput;

    public bool IsHovered { get; private set; }

    public virtual void Awake()
    {
    }

    public virtual void OnLeftClick()
    {
    }

    public virtual bool OnLeftHold()
    {
        return false;
    }

    public virtual bool OnScroll(bool next)
    {
        return false;
    }

    public virtual void OnHover(bool over, bool beforeClick, bool LookForRange = true)
    {
        IsHovered = over;
        ShowOutline(over, beforeClick);
        // The hover window shows what the pointer rests on and lets it fade once it leaves.
        shouldDisplayOnHover = over;
        if (over)
            StartCoroutine(DisplayOnHover(0f));
        else
            CS.GUI.GUIKitchen.Me?.hoverWindow?.Hide(this);
    }

    /// <summary>Shows or hides the outline; nothing in this code reads whether it shows.</summary>
    public void ShowOutline(bool show, bool beforeClick)
    {
    }

    /// <summary>A rifle in the player's hands shoots; it clicks nothing.</summary>
    protected bool BlockClickDueToRifle()
    {
        return Player.Me.ActiveMovable is Rifle;
    }

    protected IEnumerator DisplayOnHover(float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        if (shouldDisplayOnHover && IsHovered)
        {
            sendInfoToHoverWindow();
        }
    }

    protected virtual void sendInfoToHoverWindow()
    {
    }
}
