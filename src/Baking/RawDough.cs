/*
 * A piece of raw dough: the grams of each product it is made of, its volume and its icon.
 */
using System.Collections.Generic;
using CS.GUI;
using UnityEngine;

namespace Baking
{
    public class RawDough : DummyMovable
    {
        [SerializeField] private Sprite doughIcon;

        public Dictionary<int, float> DoughIngredients { get; } = new Dictionary<int, float>();
        public float MillilitersVolume;
        public Sprite Icon => doughIcon;

        protected override void sendInfoToHoverWindow()
        {
            GUIKitchen.Me.hoverWindow.Show(this);
        }
    }
}
