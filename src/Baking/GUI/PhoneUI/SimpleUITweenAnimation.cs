/*
 * A UI element's slide between two anchored positions over a time, in real time.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Baking.GUI.PhoneUI
{
    [Serializable]
    public class SimpleUITweenAnimation
    {
        [SerializeField] private Vector2 startPosition;
        [SerializeField] private Vector2 endPosition;
        [SerializeField] private float duration = 0.3f;

        /// <summary>Stops a slide under way and puts the element at the start.</summary>
        public void ResetToStart(RectTransform target)
        {
            target.DOKill();
            target.anchoredPosition = startPosition;
        }

        public void AnimateToEnd(RectTransform target, Action onComplete = null)
        {
            target.DOAnchorPos(endPosition, duration).SetUpdate(true).OnComplete(() => onComplete?.Invoke());
        }
    }
}
