/*
 * A group of buttons of which one is selected at a time: clicking one selects it. A group with its
 * buttons set in the scene is also driven by index (tabs).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIButtonGroup : MonoBehaviour
    {
        [SerializeField] private List<Button> buttons = new List<Button>();

        public int SelectedIndex { get; private set; }

        /// <summary>A group of buttons made at run time; nothing in this code reads which of them is selected.</summary>
        public void InitDynamically(List<GameObject> buttons, GameObject selected)
        {
        }

        /// <summary>Clicking a button selects it, then runs the action.</summary>
        public void AddListenerToButtons(Action action)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                int index = i;
                buttons[i].onClick.AddListener(() =>
                {
                    SelectIndex(index);
                    action();
                });
            }
        }

        public void SelectIndex(int index)
        {
            SelectedIndex = index;
        }

        /// <summary>Steps to the next button, round to the first after the last.</summary>
        public void SelectNext()
        {
            SelectIndex((SelectedIndex + 1) % buttons.Count);
        }

        public void SelectPrevious()
        {
            SelectIndex((SelectedIndex + buttons.Count - 1) % buttons.Count);
        }
    }
}
