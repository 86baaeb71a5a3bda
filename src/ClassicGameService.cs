/*
 * The standard (career) kitchen's service: its clock, daily quests and custom menu. When the
 * kitchen starts it sets the products and begins the first day.
 */
using RecipeMenu;
using UnityEngine;

public class ClassicGameService : GameService
{
    [SerializeField] private MenuService menuService;

    public StandardTimeManager StandardTime => (StandardTimeManager)Time;
    public DailyQuests DailyQuests { get; } = new DailyQuests();
    public MenuService MenuService => menuService;

    private void Start()
    {
        Products.ResetProducts();
        DayFlow.PrepareDay();
        DayFlow.StartDay();
    }
}
