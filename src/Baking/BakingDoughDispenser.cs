/*
 * The dough dispenser: the dough it holds, by the grams of each product, and the portion it gives
 * out per piece.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using UnityEngine;

namespace Baking
{
    public class BakingDoughDispenser : Tool
    {
        [SerializeField] private float gramsPerPiece = 100f;

        public Dictionary<int, float> CurrentRawDoughIngredients { get; } = new Dictionary<int, float>();

        public bool IsEmpty => CurrentRawDoughIngredients.Values.Sum() < gramsPerPiece;

        public int CalculatePiecesCanProduce() => Mathf.FloorToInt(CurrentRawDoughIngredients.Values.Sum() / gramsPerPiece);

        /// <summary>The baking of the cake its dough makes; null while it makes none.</summary>
        public BakingParameters GetCakeBakingParameters() =>
            DoughDefinitions.FindDoughDefinition(DoughDefinitions.EvaluateDoughWithKnownRecipes(CurrentRawDoughIngredients))?.BakingParameters;

        protected override void sendInfoToHoverWindow()
        {
            GUIKitchen.Me.hoverWindow.Show(this);
        }
    }
}
