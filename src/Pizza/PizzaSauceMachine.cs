/*
 * The sauce machine: a container the player fills with products, and the bain-marie attached to
 * it that takes the sauce.
 */
using CS.GUI;
using UnityEngine;

namespace Pizza
{
    public class PizzaSauceMachine : Tool
    {
        [SerializeField] private SauceMachineContainer container;
        [SerializeField] private BemarBase attachedBemar;
        [SerializeField] private string localizationID = "DLC_Pizza_sauce_machine";

        public SauceMachineContainer Container => container;
        public bool IsEmpty => container.IsEmpty;
        public string LocalizationID => localizationID;
        public BemarBase CurrentAttachedBemar => attachedBemar;

        protected override void sendInfoToHoverWindow()
        {
            GUIKitchen.Me.hoverWindow.Show(this);
        }
    }
}
