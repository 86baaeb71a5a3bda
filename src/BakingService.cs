/*
 * The baking kitchen's service: its clock and day flow, the bakery's social stats, the day's
 * hashtags and the events its screens report. While the kitchen is loaded it hands the game its
 * tutorials window. When the kitchen starts it begins the first day.
 */
using CS.GUI;
using UnityEngine;

public class BakingService : GameService
{
    [SerializeField] private GUISingleInitWindow tutorialsWindow;

    public BakingPlayerStats PlayerStats { get; } = new BakingPlayerStats();
    public BakingDayHashtags DayHashtags { get; } = new BakingDayHashtags();
    public BakingOthersEvents OthersEvents { get; } = new BakingOthersEvents();

    public BakingTimeManager BakingTime => (BakingTimeManager)Time;
    public new BakingDayFlowManager DayFlow => (BakingDayFlowManager)base.DayFlow;

    protected override void Awake()
    {
        base.Awake();
        Game.UIFacade.BakingTutorialsWindow = tutorialsWindow;
    }

    protected override void OnDestroy()
    {
        if (Game.UIFacade.BakingTutorialsWindow == tutorialsWindow)
        {
            Game.UIFacade.BakingTutorialsWindow = null;
        }

        base.OnDestroy();
    }

    private void Start()
    {
        DayFlow.PrepareDay();
        DayFlow.StartDay();
    }
}
