/*
 * Base of the dialog that shows a photo mode's screenshot. Show puts the picture on its image;
 * Save writes it among the player's screenshots and closes; Hide closes and hands input back to
 * the photo mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIPhotomodeScreenshotDialogBase : MonoBehaviour
    {
        [SerializeField] private GUIPhotoModeBase photoMode;
        [SerializeField] private Image image;
        [SerializeField] private string fileNamePrefix = "photomode_";

        protected Texture2D texture;
        protected string lastSavedFilePath;

        public Image Image => image;

        public virtual void Show(Texture2D tex)
        {
            texture = tex;
            image.sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
            photoMode.CancelScreenshotAction();
        }

        public virtual void Save()
        {
            lastSavedFilePath = PhotoModeEffects.SaveScreenshot(texture, fileNamePrefix);
            Debug.Log("Screenshot saved to " + lastSavedFilePath);
            Hide();
        }

        protected virtual void Update()
        {
        }
    }
}
