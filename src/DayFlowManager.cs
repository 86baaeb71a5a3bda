/*
 * The day flow's base: a mode's day flow prepares, starts and ends its days; the base raises the
 * day events and holds the end-of-day steps that every kitchen shares.
 */
using System;
using System.Collections;
using CS.GUI;
using DG.Tweening;
using UnityEngine;

public abstract class DayFlowManager : MonoBehaviour
{
    public event Action DayStarted;
    public event Action DayEnded;

    /// <summary>True while the end-of-day sequence runs, so that it starts only once.</summary>
    protected bool DuringNextDayCoroutine { get; set; }

    public abstract void PrepareDay();
    public abstract void StartDay();
    public abstract void EndDay();

    protected void OnDayStarted()
    {
        DayStarted?.Invoke();
    }

    protected void OnDayEnded()
    {
        DayEnded?.Invoke();
    }

    // The kitchen objects that the steps below without a body act on (the box of stuff, the tool
    // strategies, the player's stand, infinite products, switches, microwaves, phones, perks with an
    // end-of-day effect and objects the player moved) are not part of this code, so each of these
    // steps is empty.
    protected IEnumerator CloseBoxOfStuff()
    {
        yield break;
    }

    protected IEnumerator CompleteCurrentStrategy()
    {
        yield break;
    }

    protected IEnumerator LockPlayerStand()
    {
        yield break;
    }

    /// <summary>Darkens the screen over the given seconds.</summary>
    protected IEnumerator FadeOut(float duration)
    {
        GUIKitchen.Me.fader.gameObject.SetActive(true);
        yield return GUIKitchen.Me.fader.DOFade(1f, duration).WaitForCompletion();
    }

    protected IEnumerator FadeIn(float duration = 1f)
    {
        yield return GUIKitchen.Me.fader.DOFade(0f, duration).WaitForCompletion();
        GUIKitchen.Me.fader.gameObject.SetActive(false);
    }

    /// <summary>Shows or hides the end-of-day background behind the summaries.</summary>
    protected IEnumerator ToggleBackground(bool show)
    {
        GUIKitchen.Me.dayEndBackground.SetActive(show);
        yield return null;
    }

    /// <summary>The kitchen's timers stop and go back to zero.</summary>
    protected void ProcessTimersAtEndOfDay()
    {
        foreach (KitchenTimer timer in FindObjectsOfType<KitchenTimer>())
        {
            timer.ResetTimer();
        }
    }

    protected void ProcessInfiniteProductsAtEndOfDay()
    {
    }

    protected void ProcessSwitchesAtEndOfDay()
    {
    }

    protected void ProcessMicrowavesAtEndOfDay()
    {
    }

    protected void ProcessPhonesAtEndOfDay()
    {
    }

    protected void ProcessPerksAtEndOfDay()
    {
    }

    protected void ProcessPlayerMovableAtEndOfDay()
    {
    }
}
