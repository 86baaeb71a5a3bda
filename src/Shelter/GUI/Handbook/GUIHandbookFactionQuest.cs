/*
 * Shows the first active faction quest found across all factions, with its names, description,
 * localized rewards and one row per requirement. Requirement rows are instantiated only when more
 * are needed than ever before, then reused or hidden as the quest changes. Every frame, the quest
 * grid's vertical scroll is driven through the fake canvas pointer.
 */
using System.Collections.Generic;
using System.Linq;
using CS;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LanleTix;

namespace Shelter.GUI.Handbook
{
	public class GUIHandbookFactionQuest : MonoBehaviour
	{
		[SerializeField]
		private float							scrollSpeed = 10f;

		[SerializeField]
		private GUIHandbookFactionQuestRequirement	requirementTemplate;

		[SerializeField]
		private GameObject							requirementsParent;

		[SerializeField]
		private AutoLocalizedTextMeshProUGUI		factionNameLabel, questNameLabel, descriptionLabel, rewardLabel;

		[SerializeField]
		private ScrollRect							questsGridScrollRect;

		private List<GUIHandbookFactionQuestRequirement>	spawnedRequirements = new List<GUIHandbookFactionQuestRequirement>();


		public ShelterFactionsService	FactionsService => Game.CurrentShelterGameService.FactionsService;

		public FactionQuest				Quest
		{
			get;
			private set;
		}


		public void	UpdateActiveQuestData()
		{
			foreach (ShelterFaction faction in FactionsService.Factions)
			{
				// If no faction has an active quest, nothing is changed and the previously shown
				// quest stays on screen.
				if (faction.ActiveQuest != null)
				{
					Setup(faction.ActiveQuest);
					return;
				}
			}
		}


		#region Unity event functions

		protected void	Update()
		{
			FakeCanvasPointer.ControlVerticalScroll(questsGridScrollRect.verticalScrollbar, scrollSpeed, true, true);
		}

		#endregion


		void	Setup(FactionQuest factionQuest)
		{
			Quest = factionQuest;
			factionNameLabel.text = factionQuest.Faction.GetNameLocalizationdId();
			questNameLabel.text = factionQuest.Name;
			descriptionLabel.text = factionQuest.DescriptionActive;
			// The reward text is localized here name by name and then joined, so the label's own
			// localization is switched off before the text is set.
			rewardLabel.LocalizeText = false;
			rewardLabel.text = string.Join(", ", factionQuest.RewardNames.Select(Localization.Get));
			for (int i = 0; i < factionQuest.Requirements.Count; i++)
			{
				FactionQuestRequirement	questRequirement = factionQuest.Requirements[i];
				if (spawnedRequirements.Count <= i)
				{
					spawnedRequirements.Add(Instantiate(requirementTemplate, requirementsParent.transform));
				}
				spawnedRequirements[i].Setup(questRequirement);
				spawnedRequirements[i].gameObject.SetActive(true);
			}
			// Hides rows left over from a longer quest; with 4 rows spawned and 2 requirements,
			// rows 2 and 3 are hidden but kept for reuse.
			for (int i = factionQuest.Requirements.Count; i < spawnedRequirements.Count; i++)
			{
				spawnedRequirements[i].gameObject.SetActive(false);
			}
		}
	}
}
