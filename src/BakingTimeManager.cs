/*
 * The baking kitchen's clock: the day's number and its hours from opening to closing, advanced by
 * real time. At the closing hour it asks the day flow to end the day.
 */
using UnityEngine;

public class BakingTimeManager : TimeManager
{
    [SerializeField] private int openingHour = 8;
    [SerializeField] private int closingHour = 20;
    [SerializeField] private float gameMinutesPerSecond = 1f;

    private float minutesOpen;

    public int CurrentDay { get; private set; } = 1;

    public override void PrepareNextDay()
    {
        base.PrepareNextDay();
        minutesOpen = 0f;
        SetClock();
    }

    public override void StartDay()
    {
        base.StartDay();
        timeRunning = true;
    }

    public override void UpdateDayTime(float timeInRealSecondsSinceLastCheck)
    {
        if (!timeRunning)
        {
            return;
        }

        minutesOpen += timeInRealSecondsSinceLastCheck * gameMinutesPerSecond;
        SetClock();
        if (Hour >= closingHour)
        {
            Game.CurrentBakingGameService.DayFlow.EndDay();
        }
    }

    public void NextDay()
    {
        CurrentDay++;
    }

    private void SetClock()
    {
        int minutes = Mathf.FloorToInt(minutesOpen);
        Hour = openingHour + minutes / 60;
        Minute = minutes % 60;
    }
}
