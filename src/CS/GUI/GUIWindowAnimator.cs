/*
 * Shows and hides a window with a fade of its canvas group; a hide can run an action once done.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace CS.GUI
{
    public class GUIWindowAnimator : MonoBehaviour
    {
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private float showSeconds = 0.3f;
        [SerializeField] private float hideSeconds = 0.3f;

        private Tween tween;

        public void PlayShow()
        {
            tween?.Kill();
            canvasGroup.alpha = 0f;
            tween = canvasGroup.DOFade(1f, showSeconds);
        }

        public void PlayHide(Action onHidden)
        {
            tween?.Kill();
            tween = canvasGroup.DOFade(0f, hideSeconds).OnComplete(() => onHidden?.Invoke());
        }

        public void HideInstant()
        {
            tween?.Kill();
            canvasGroup.alpha = 0f;
        }
    }
}
