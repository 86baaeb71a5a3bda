/*
 * Shows one quest requirement row, with a checkmark that matches its completion and a description
 * built from the completed or not-completed format string. The row redraws whenever the
 * requirement raises StateChanged and, while enabled, whenever the language changes. Setup must be
 * called before any refresh, because RefreshPresentation reads QuestRequirement.
 */
using TMPro;
using UnityEngine;
using LanleTix;

namespace Shelter.GUI.Handbook
{
	public class GUIHandbookFactionQuestRequirement : MonoBehaviour
	{
		[SerializeField]
		private GameObject		notCompletedCheckmark;

		[SerializeField]
		private GameObject		completedCheckmark;

		[SerializeField]
		private TextMeshProUGUI	descriptionLabel;

		[SerializeField]
		private string			notCompletedDescriptionLabelFormat;

		[SerializeField]
		private string			completedDescriptionLabelFormat;


		public FactionQuestRequirement	QuestRequirement
		{
			get;
			private set;
		}


		public void	Setup(FactionQuestRequirement factionQuestRequirement)
		{
			if (QuestRequirement != null)
			{
				QuestRequirement.StateChanged -= QuestRequirementHandleOnStateChanged;
			}
			QuestRequirement = factionQuestRequirement;
			QuestRequirement.StateChanged += QuestRequirementHandleOnStateChanged;
			RefreshPresentation();
		}


		void	QuestRequirementHandleOnStateChanged(FactionQuestRequirement questRequirement)
		{
			RefreshPresentation();
		}


		public void	RefreshPresentation()
		{
			notCompletedCheckmark.SetActiveWithNullCheck(!QuestRequirement.IsCompleted);
			completedCheckmark.SetActiveWithNullCheck(QuestRequirement.IsCompleted);
			string	format = QuestRequirement.IsCompleted ? completedDescriptionLabelFormat : notCompletedDescriptionLabelFormat;
			if (QuestRequirement.DisplayProgress)
			{
				// The localized description fills the format's placeholder and the progress is
				// appended, so progress 2 of 5 gives the formatted text followed by "[2/5]".
				descriptionLabel.text = $"{string.Format(format, QuestRequirement.LocalizedDescription)} [{QuestRequirement.Progress}/{QuestRequirement.RequiredProgress}]";
			}
			else
			{
				descriptionLabel.text = string.Format(format, QuestRequirement.LocalizedDescription);
			}
		}


		#region Unity event functions

		protected virtual void	OnEnable()
		{
			Localization.OnLanguageChange += HandleOnLanguageChanged;
		}


		protected virtual void	OnDisable()
		{
			Localization.OnLanguageChange -= HandleOnLanguageChanged;
		}

		#endregion
		

		void	HandleOnLanguageChanged(string language)
		{
			RefreshPresentation();
		}
	}
}
