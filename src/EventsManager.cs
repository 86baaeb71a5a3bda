/*
 * The kitchen's named game events and intercom messages, and the contest calendar: a contest
 * offered for tomorrow becomes today's contest when the next day starts.
 */
using System;
using CS.GUI;
using CS.GUI.Elements;
using UnityEngine;

public class EventsManager : Singleton<EventsManager>
{
    /// <summary>A contest offered for the next day, waiting for the player's choice.</summary>
    public Contest contestToTrigger;

    public bool ContestDay { get; private set; }

    /// <summary>Raised with each named event as it goes off (name, whether the menu is on).</summary>
    public event Action<string, bool> EventInvoked;

    public void InvokeEvent(string eventName, float delay, bool menuEnabled)
    {
        if (delay > 0f)
        {
            Game.Coroutines.StartWaitForSeconds(delay, () => EventInvoked?.Invoke(eventName, menuEnabled));
            return;
        }

        EventInvoked?.Invoke(eventName, menuEnabled);
    }

    public void NextDay()
    {
        ContestDay = contestToTrigger != null;
        contestToTrigger = null;
    }

    public void CreateIntercomCustomEvent(string textKey, Intercom.Speaker speaker, Intercom.Attitude attitude, string[] args, bool important = false)
    {
        GUIKitchen.Me.intercom.Enqueue(textKey, speaker, attitude, args, important);
    }
}
