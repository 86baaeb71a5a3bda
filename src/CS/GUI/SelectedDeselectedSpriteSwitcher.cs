/*
 * Shows one sprite on an image while its element is selected and another otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class SelectedDeselectedSpriteSwitcher : MonoBehaviour
    {
        [SerializeField] private Image image;

        public Sprite selectedSprite;
        public Sprite deselectedSprite;

        public void Select()
        {
            image.sprite = selectedSprite;
        }

        public void Deselect()
        {
            image.sprite = deselectedSprite;
        }

        public void SetSelected(bool selected)
        {
            image.sprite = selected ? selectedSprite : deselectedSprite;
        }
    }
}
