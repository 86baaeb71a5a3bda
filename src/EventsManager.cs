/*
 * The kitchen's named game events and intercom messages, and the contest calendar: a contest
 * offered for tomorrow becomes today's contest when the next day starts.
 */
using System;
using System.Collections.Generic;
using CS.GUI;
using CS.GUI.Elements;
using UnityEngine;

public class EventsManager : Singleton<EventsManager>
{
    /// <summary>A contest offered for the next day, waiting for the player's choice.</summary>
    public Contest contestToTrigger;

    public bool ContestDay { get; private set; }

    /// <summary>The contest calendar: each contest is offered at the end of the day before it.</summary>
    [SerializeField] private List<Contest> contests = new List<Contest>();

    /// <summary>The running day's events that are tied to an order, such as a special guest's.</summary>
    public List<RecipeEvent> recipeEvents = new List<RecipeEvent>();

    /// <summary>Raised with each named event as it goes off (name, whether the menu is on).</summary>
    public event Action<string, bool> EventInvoked;

    public void InvokeEvent(string eventName, float delay, bool menuEnabled)
    {
        if (delay > 0f)
        {
            Game.Coroutines.StartWaitForSeconds(() => EventInvoked?.Invoke(eventName, menuEnabled), delay);
            return;
        }

        EventInvoked?.Invoke(eventName, menuEnabled);
    }

    public void NextDay()
    {
        ContestDay = contestToTrigger != null;
        contestToTrigger = contests.Find(c => c.day == PlayerStats.Me.currentDay.dayNum + 1);
    }

    public RecipeEvent GetRecipeEvent(Recipe recipe)
    {
        return recipeEvents.Find(e => e.recipe == recipe);
    }

    /// <summary>Makes the order the fame juror's.</summary>
    public void SetJurorRecipe(RecipesManager.RecipeStart recipeStart)
    {
        recipeStart.recipe.IsJurorRecipe = true;
    }

    public void CreateIntercomCustomEvent(string textKey, Intercom.Speaker speaker, Intercom.Attitude attitude, string[] args, bool important = false)
    {
        GUIKitchen.Me.intercom.Enqueue(textKey, speaker, attitude, args, important);
    }
}
