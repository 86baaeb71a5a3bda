/*
 * One perk on the handbook's perks page: its icon, name and description, and the button that
 * turns it on or the one that turns it off, whichever fits its state.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Shelter.GUI.Handbook
{
    /// <summary>
    /// Shows one perk and passes its activate and deactivate clicks to listeners as events that
    /// carry this element. Clicks do nothing until SetData has assigned a perk. After the listeners
    /// run, Refresh reads the perk's IsUnlock again, so only the button that fits its new state
    /// stays visible.
    /// </summary>
    public class GUIHandbookPerkElement : MonoBehaviour
    {
        public event Action<GUIHandbookPerkElement> ActivateClicked;
        public event Action<GUIHandbookPerkElement> DeactivateClicked;

        [SerializeField] private Image iconImage;
        [SerializeField] private TMP_Text nameLabel;
        [SerializeField] private TMP_Text descriptionLabel;
        [SerializeField] private Button activateButton;
        [SerializeField] private Button deactivateButton;
        [SerializeField] private GameObject selectedPresentation;

        public BasicPerk AssignedPerk { get; private set; }

        public void SetData(BasicPerk perk)
        {
            AssignedPerk = perk;
            iconImage.sprite = perk.Icon;
            nameLabel.text = perk.name;
            descriptionLabel.text = perk.GetDescription();
            Refresh();
        }

        /// <summary>
        /// Only the perk is dropped, and the icon and labels keep their old content. Later clicks
        /// are then ignored by the null check in OnClicked.
        /// </summary>
        public void ClearData()
        {
            AssignedPerk = null;
        }

        public void SetSelected(bool selected)
        {
            selectedPresentation.SetActiveWithNullCheck(selected);
        }

        private void Awake()
        {
            activateButton.onClick.AddListener(() => OnClicked(ActivateClicked));
            deactivateButton.onClick.AddListener(() => OnClicked(DeactivateClicked));
        }

        private void OnClicked(Action<GUIHandbookPerkElement> clicked)
        {
            if (AssignedPerk == null)
            {
                return;
            }

            clicked?.Invoke(this);
            Refresh();
        }

        private void Refresh()
        {
            // An unlocked perk shows only the deactivate button and a locked one shows only the
            // activate button, so the two are never visible at once.
            activateButton.gameObject.SetActive(!AssignedPerk.IsUnlock);
            deactivateButton.gameObject.SetActive(AssignedPerk.IsUnlock);
        }
    }
}
