/*
 * A mode selection button. SetData gives it the mode's icons, name and select callback, and
 * ShowGameViewAction highlights the icon and runs that callback, which GUIGameMode sets to its
 * Show.
 */
namespace CS.GUI.GameModes
{
    using UnityEngine;
    using UnityEngine.UI;

    public class GUIGameModeButton : MonoBehaviour
    {
        [SerializeField] private Button button;
        [SerializeField] private Image image;
        [SerializeField] private SelectedDeselectedSpriteSwitcher iconSwitcher;
        [SerializeField] private AutoLocalizedText gameModeName;

        public System.Action OnSelect;
            
        public void SetData(Sprite icon, Sprite iconHighlight, string locID, System.Action OnSelect)
        {
            // The plain icon is both the current image and the deselected sprite.
            this.iconSwitcher.deselectedSprite = this.image.sprite = icon;
            this.iconSwitcher.selectedSprite = iconHighlight;
            this.gameModeName.text = locID;
            this.OnSelect = OnSelect;
        }

        public void ShowGameViewAction()
        {
            this.SelectButton();
            // Requires SetData to have run, since OnSelect is only set there.
            this.OnSelect();
        }
            
        public void SelectButton()
        {
            this.iconSwitcher.Select();
        }

        public void DeselectButton()
        {
            this.iconSwitcher.Deselect();
        }
    }
}
