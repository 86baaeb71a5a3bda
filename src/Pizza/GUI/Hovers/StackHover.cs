/*
 * Hover panel for a stack of containers. Show names it from the stack's container ID, takes its
 * icon from the container template and shows its price coloured by whether the player can afford
 * it.
 */
using System.Collections.Generic;
using CS.GUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.Hovers
{
    public class StackHover : GUIHoverInfoStackBase
    {
        [Header("Content info management")]
        [ReadOnly]
        public Stack HoveredStack;

        [SerializeField]
        private AutoLocalizedTextMeshProUGUI headerText;

        [SerializeField]
        private Image headerIcon;

        [SerializeField]
        private TextMeshProUGUI priceText;

        [SerializeField]
        private Image currencyIcon;

        [SerializeField]
        private Color canAffordColor;

        [SerializeField]
        private Color cannotAffordColor;

        [SerializeField]
        private List<GameObject> toTurnOffOnSandbox = new List<GameObject>();

        public override void Show(Stack stack)
        {
            gameObject.SetActive(true);
            HoveredStack = stack;
            // The header gets a localization key of the form container_ followed by the ID.
            headerText.text = "container_" + stack.idToCreate;
            try
            {
                headerIcon.enabled = true;
                // Any exception while fetching the template or its icon disables the header icon
                // instead of failing the whole hover.
                PresentationUtils.GetIcon(Game.KitchenServices.ObjectsFactory.GetContainerTemplate(stack.idToCreate, false).GetComponent<Container>(), out var icon, out Sprite _);
                headerIcon.sprite = icon;
            }
            catch
            {
                headerIcon.enabled = false;
            }
            SetPrice(stack);
        }

        private void SetPrice(ICost content)
        {
            // In sandbox mode, or for a stack that costs nothing, every object in
            // toTurnOffOnSandbox is hidden and no price is drawn.
            if(GameManager.Me.GameState.HasFlag(GameState.Sandbox) || content.Cost == 0)
            {
                toTurnOffOnSandbox.ForEach(dataObj => dataObj.SetActive(false));
                return;
            }
            toTurnOffOnSandbox.ForEach(dataObj => dataObj.SetActive(true));
            var price = PresentationUtils.GetPrice(content);
            var canAfford = PresentationUtils.CanAfford(price);
            priceText.gameObject.SetActive(true);
            priceText.text = price.ToString("F0");
            // The price text and the currency icon share the same affordability colour.
            priceText.color = canAfford ? canAffordColor : cannotAffordColor;
            currencyIcon.color = canAfford ? canAffordColor : cannotAffordColor;
        }
    }
}
