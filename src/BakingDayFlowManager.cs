/*
 * The baking kitchen's day flow. A day starts with its hashtags drawn and the clock running; at
 * closing the day-ending process is raised (the photo of the day pays out), and the next day is
 * prepared and started.
 */
using System;

public class BakingDayFlowManager : DayFlowManager
{
    public event Action StartDayEndingProcess;

    public override void PrepareDay()
    {
        Game.CurrentBakingGameService.BakingTime.PrepareNextDay();
    }

    public override void StartDay()
    {
        Game.CurrentBakingGameService.DayHashtags.PickTodayHashtags();
        Game.CurrentBakingGameService.BakingTime.StartDay();
        OnDayStarted();
    }

    public override void EndDay()
    {
        BakingTimeManager time = Game.CurrentBakingGameService.BakingTime;
        time.timeRunning = false;
        StartDayEndingProcess?.Invoke();
        ProcessTimersAtEndOfDay();
        time.NextDay();
        OnDayEnded();
        PrepareDay();
        StartDay();
    }
}
