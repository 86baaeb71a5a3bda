/*
 * A set of text labels that always show the same text (a button's label and its shadow, say).
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace CS.GUI
{
    public class TMPPack : MonoBehaviour
    {
        [SerializeField] private List<TMP_Text> texts = new List<TMP_Text>();

        public void SetTextID(string text)
        {
            texts.ForEach(t => t.text = text);
        }
    }
}
