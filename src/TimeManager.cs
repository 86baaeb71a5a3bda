/*
 * The kitchen clock's base: the mirrored Hour, Minute and Second, the running flag, and the time
 * events. Each frame it hands the real time passed to UpdateDayTime, which a mode's clock fills in.
 */
using System;
using UnityEngine;

public class TimeManager : MonoBehaviour, ITimeService
{
    public bool timeRunning;

    public int Hour { get; protected set; }
    public int Minute { get; protected set; }
    public int Second { get; protected set; }

    /// <summary>Raised with each unit of the clock that changes.</summary>
    public event Action<TimeEventType> TimeEvent;

    /// <summary>Raised when a normal (not sandbox) day has been set to its first hour.</summary>
    public event Action OnNormalDayStart;

    protected virtual void Update()
    {
        UpdateDayTime(Time.deltaTime);
    }

    public virtual void UpdateDayTime(float timeInRealSecondsSinceLastCheck)
    {
    }

    public virtual void PrepareNextDay()
    {
        timeRunning = false;
    }

    public virtual void StartDay()
    {
    }

    public virtual void SkipToNextDayPhase()
    {
    }

    public virtual void ApplySaveData(TimeManagerSave timeManagerSave)
    {
    }

    protected void InvokeOnNormalDayStart()
    {
        OnNormalDayStart?.Invoke();
    }

    protected void Raise(TimeEventType type)
    {
        TimeEvent?.Invoke(type);
    }

    /// <summary>
    /// After the clock was set rather than advanced, every listener is told the minute and the
    /// hour changed so it can read the new time.
    /// </summary>
    protected void UpdateAllRegisteredEvents()
    {
        Raise(TimeEventType.NextMinute);
        Raise(TimeEventType.NextHour);
    }
}
