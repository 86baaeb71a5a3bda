/*
 * One row of the experience summary: where experience came from and how much, faded in on cue.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIExpNameValuePair : MonoBehaviour
    {
        [SerializeField] private CanvasGroup fader;
        [SerializeField] private Text valueText;
        [SerializeField] private float fadeDuration = 0.3f;

        /// <summary>Whether the day brought experience of this kind, so the row takes part.</summary>
        public bool Active => gameObject.activeSelf;

        public bool Visible => fader.alpha >= 1f;

        public void Toggle(bool active)
        {
            gameObject.SetActive(active);
            fader.alpha = 0f;
        }

        public void SetData(int experience)
        {
            valueText.text = "+" + experience;
        }

        public void FadeIn()
        {
            fader.DOFade(1f, fadeDuration);
        }
    }
}
