/*
 * The shelter's factions: who they are, which recipes each brings, and their quests and orders. At
 * the start of each day every active faction that has no active quest takes its next pending one,
 * and takes its next pending order; listeners hear of both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Shelter
{
    public class ShelterFactionsService : MonoBehaviour
    {
        public event Action<FactionQuest> QuestActivated;
        public event Action<FactionOrder> OrderActivated;

        [SerializeField] private List<ShelterFaction> factions = new List<ShelterFaction>();

        public List<ShelterFaction> Factions => factions;

        private void Awake()
        {
            foreach (ShelterFaction faction in factions)
            {
                faction.Quests.ForEach(q => q.Faction = faction);
                faction.Orders.ForEach(o => o.Faction = faction);
            }
        }

        private void Start()
        {
            Game.CurrentShelterGameService.DayFlow.DayStarted += ActivateDayQuestsAndOrders;
        }

        private void OnDestroy()
        {
            if (Game.CurrentShelterGameService != null)
            {
                Game.CurrentShelterGameService.DayFlow.DayStarted -= ActivateDayQuestsAndOrders;
            }
        }

        /// <summary>The id of the faction whose recipes hold the recipe; -1 when none does.</summary>
        public int GetRecipeFactionSourceId(Recipe recipe)
        {
            ShelterFaction faction = factions.Find(f => f.RecipeIDs.Contains(recipe.ID));
            return faction != null ? faction.ID : -1;
        }

        public ShelterFaction GetFaction(int id)
        {
            return factions.Find(f => f.ID == id);
        }

        private void ActivateDayQuestsAndOrders()
        {
            foreach (ShelterFaction faction in factions)
            {
                if (!faction.IsActive || faction.IsCompleted)
                {
                    continue;
                }

                if (faction.ActiveQuest == null)
                {
                    FactionQuest quest = faction.Quests.Find(q => !q.IsActive && !q.IsCompleted);
                    if (quest != null)
                    {
                        quest.IsActive = true;
                        QuestActivated?.Invoke(quest);
                    }
                }

                FactionOrder order = faction.Orders.Find(o => o.State == FactionOrderState.Pending);
                if (order != null)
                {
                    order.State = FactionOrderState.Active;
                    OrderActivated?.Invoke(order);
                }
            }
        }
    }
}
