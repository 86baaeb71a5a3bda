/*
 * Fades a piece of GUI in and out through its canvas group, and tells when a fade-out is done. A
 * fade-out asked for while one runs lets the running one go on.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace CS.GUI
{
    public class GUIFader : MonoBehaviour
    {
        public event Action FadedOut;

        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private float fadeSeconds = 0.3f;

        private Tween tween;
        private bool fadingOut;

        public void FadeIn()
        {
            fadingOut = false;
            tween?.Kill();
            tween = canvasGroup.DOFade(1f, fadeSeconds);
        }

        public void FadeOut()
        {
            if (fadingOut)
            {
                return;
            }

            fadingOut = true;
            tween?.Kill();
            tween = canvasGroup.DOFade(0f, fadeSeconds).OnComplete(() =>
            {
                fadingOut = false;
                FadedOut?.Invoke();
            });
        }

        public void InstantFadeOut()
        {
            fadingOut = false;
            tween?.Kill();
            canvasGroup.alpha = 0f;
        }
    }
}
