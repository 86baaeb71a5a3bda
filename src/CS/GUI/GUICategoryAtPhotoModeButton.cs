/*
 * Category tab in photo mode: clicking it asks the linked GUIPhotoMode to show category PickedID,
 * and photo mode calls SetSelected back to tint the active tab.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    [RequireComponent(typeof(Button))]
    public class GUICategoryAtPhotoModeButton: MonoBehaviour
    {
        public int PickedID;
        public Color highlightedColor = new Color(0.8f, 0.8f, 0.8f, 1);
        public GUIPhotoMode photoMode;
        private Text text;
        [SerializeField] private Image image;
        private Button button;

        private void Awake()
        {
            button = GetComponent<Button>();
            button.onClick.AddListener(() => { photoMode.ShowCategory(PickedID);});
            text = GetComponentInChildren<Text>();
            // A child Image is looked up only when there is no Text child and no image was
            // assigned in the inspector.
            if (text == null && image == null) image = GetComponentInChildren<Image>();
        }

        public void SetSelected(bool selected)
        {
            if(image) image.color = selected ? highlightedColor : Color.white;
            if(text) text.color = selected ? highlightedColor : Color.white;
        }
    }
}
