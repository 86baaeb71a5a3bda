/*
 * The hover window as far as the kitchen objects need it, until the hover window itself joins
 * (it then replaces this file): it records what it was asked to show.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIHoverWindow : MonoBehaviour
    {
        public Component CurrentDisplayed { get; private set; }

        public void Show(Component item)
        {
            CurrentDisplayed = item;
        }
    }
}
