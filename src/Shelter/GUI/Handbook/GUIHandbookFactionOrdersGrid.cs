/*
 * Keeps a grid of faction order cards and recycles card objects through a pool instead of
 * destroying them. SpawnOrders first returns every shown card to the pool. It then adds one card
 * per active order of each faction that is active and not completed, and finally pads with empty
 * cards up to a minimum count. Cards are reparented between the active and pooled parents as they
 * move between the two lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Shelter.GUI.Handbook
{
	public class GUIHandbookFactionOrdersGrid : MonoBehaviour
	{
		[SerializeField]
		private GUIHandbookFactionOrdersGridElement	questElementTemplate;

		[SerializeField]
		private int									minimumNumberOfElementsToSpawn = 3;

		[SerializeField]
		private GameObject							activeElementsParent, pooledElementsParent;

		private List<GUIHandbookFactionOrdersGridElement>	pooledElements = new List<GUIHandbookFactionOrdersGridElement>();

		private List<GUIHandbookFactionOrdersGridElement>	activeElements = new List<GUIHandbookFactionOrdersGridElement>();


		public ShelterFactionsService	FactionsService => Game.CurrentShelterGameService.FactionsService;


		public void	SpawnOrders()
		{
			PoolActiveElements();
			foreach (ShelterFaction faction in FactionsService.Factions)
			{
				if (faction.IsActive && !faction.IsCompleted)
				{
					FillOrdersWithState(faction, FactionOrderState.Active);
				}
			}
			// Padding starts at the current card count, so with 1 active order and a minimum of 3,
			// two empty cards are added; with 5 orders none are.
			for (int i = activeElements.Count; i < minimumNumberOfElementsToSpawn; i++)
			{
				GUIHandbookFactionOrdersGridElement	newElement = GetNextOrderElement();
				newElement.Setup(null);
				activeElements.Add(newElement);
			}
		}


		void	FillOrdersWithState(ShelterFaction faction, FactionOrderState orderState)
		{
			foreach (FactionOrder factionOrder in faction.Orders)
			{
				if (factionOrder.State == orderState)
				{
					GUIHandbookFactionOrdersGridElement	newElement = GetNextOrderElement();
					newElement.Setup(factionOrder);
					activeElements.Add(newElement);
				}
			}
		}


		void	PoolActiveElements()
		{
			activeElements.ForEach(x => 
			{
				x.gameObject.SetActive(false);
				x.gameObject.transform.SetParent(pooledElementsParent.transform);
			});
			pooledElements.AddRange(activeElements);
			activeElements.Clear();
		}


		GUIHandbookFactionOrdersGridElement	GetNextOrderElement()
		{
			if (pooledElements.Count < 1)
			{
				return Instantiate(questElementTemplate, activeElementsParent.transform);
			}
			// Takes the most recently pooled card from the end of the list, so removal shifts
			// nothing; a new instance is made only when the pool is empty.
			GUIHandbookFactionOrdersGridElement	result = pooledElements[pooledElements.Count - 1];
			pooledElements.RemoveAt(pooledElements.Count - 1);
			result.gameObject.SetActive(true);
			result.gameObject.transform.SetParent(activeElementsParent.transform);
			return result;
		}
	}
}
