/*
 * A button of the pause menu, with the kind of button it is.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIPauseMenuButton : MonoBehaviour
    {
        [SerializeField] private GUIPauseMenuButtonType menuButtonType;
        [SerializeField] private Button button;

        public GUIPauseMenuButtonType MenuButtonType => menuButtonType;
        public Selectable Button => button;
    }
}
