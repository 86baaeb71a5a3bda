/*
 * A baking form that is not a container (a cookie sheet): its icon and dough slots.
 */
using System.Collections.Generic;
using CS.GUI;
using UnityEngine;

namespace Baking
{
    public class DummyBakingForm : DummyMovable
    {
        [SerializeField] private Sprite formIcon;
        public List<BakingFormDoughSlot> DoughSlots = new List<BakingFormDoughSlot>();

        public Sprite Icon => formIcon;

        protected override void sendInfoToHoverWindow()
        {
            GUIKitchen.Me.hoverWindow.Show(this);
        }
    }
}
