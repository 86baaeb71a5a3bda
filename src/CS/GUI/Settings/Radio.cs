/*
 * The kitchen radio: the internet stations the player has set up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CS.GUI.Settings
{
    public class Radio : MonoBehaviour
    {
        public List<string> stations = new List<string>();
    }
}
