/*
 * Fills the quests page when the handbook is about to open and keeps it current while open by
 * listening to the factions service. An activated quest redraws the quest panel, and an activated
 * order rebuilds the whole orders grid. Both handlers are removed after the handbook closes, so
 * opening and closing must come in pairs.
 */
using UnityEngine;

namespace Shelter.GUI.Handbook
{
	public class GUIHandbookQuestsView : GUIHandbookViewBase
	{
		[SerializeField]
		private GUIHandbookFactionQuest			factionQuest;

		[SerializeField]
		private GUIHandbookFactionOrdersGrid	factionOrdersGrid;


		private ShelterFactionsService			FactionsService => Game.CurrentShelterGameService.FactionsService;


		public override void	HandbookBeforeOpen()
		{
			base.HandbookBeforeOpen();
			factionQuest.UpdateActiveQuestData();
			factionOrdersGrid.SpawnOrders();
			FactionsService.QuestActivated += FactionsServiceHandleOnQuestActivated;
			FactionsService.OrderActivated += FactionsServiceHandleOnOrderActivated;
		}


		public override void	HandbookAfterClose()
		{
			base.HandbookAfterClose();
			FactionsService.QuestActivated -= FactionsServiceHandleOnQuestActivated;
			FactionsService.OrderActivated -= FactionsServiceHandleOnOrderActivated;
		}


		void	FactionsServiceHandleOnQuestActivated(FactionQuest factionQuest)
		{
			this.factionQuest.UpdateActiveQuestData();
		}


		void	FactionsServiceHandleOnOrderActivated(FactionOrder factionOrder)
		{
			factionOrdersGrid.SpawnOrders();
		}
	}
}
