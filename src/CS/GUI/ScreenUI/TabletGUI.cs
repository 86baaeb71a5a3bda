/*
 * The kitchen tablet: holds the window that starts recipes.
 */
using UnityEngine;

namespace CS.GUI.ScreenUI
{
    public class TabletGUI : MonoBehaviour
    {
        [SerializeField] private TabletGUIStartRecipe startRecipe;

        private void Awake()
        {
            startRecipe.parent = this;
        }
    }
}
