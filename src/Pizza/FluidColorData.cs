/*
 * The colour of a fluid mixed from several coloured parts: each part weighs in by its amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pizza
{
    [Serializable]
    public class FluidColorData
    {
        public List<Color> Colors = new List<Color>();
        public List<float> Amounts = new List<float>();

        public Color EvaluateColor()
        {
            Color sum = new Color(0f, 0f, 0f, 0f);
            float total = 0f;
            for (int i = 0; i < Colors.Count && i < Amounts.Count; i++)
            {
                sum += Colors[i] * Amounts[i];
                total += Amounts[i];
            }

            return total > 0f ? sum / total : Color.white;
        }
    }
}
