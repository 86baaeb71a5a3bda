/*
 * A group of buttons of which one is selected at a time: clicking one selects it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIButtonGroup : MonoBehaviour
    {
        public GameObject Selected { get; private set; }

        public void InitDynamically(List<GameObject> buttons, GameObject selected)
        {
            foreach (GameObject button in buttons)
            {
                button.GetComponent<Button>().onClick.AddListener(() => Selected = button);
            }

            Selected = selected;
        }
    }
}
