/*
 * The rolling pin: it glides to where it is sent and, while it is not on its way, rolls the dough
 * under it.
 */
using System;
using DG.Tweening;
using Pizza.Decoration;
using UnityEngine;

namespace Pizza
{
    public class RollingPin : MonoBehaviour, IPizzaDecorationInputProvider
    {
        [SerializeField] private float rollSpeed = 0.5f;

        private Tween moveTween;

        public bool CanRoll => moveTween == null || !moveTween.IsActive();

        public int DecorationProductId => 0;
        public PizzaDecorationInputSystemType DecorationInputSystemType => PizzaDecorationInputSystemType.RollingPin;

        public void AfterOnPizzaPlace()
        {
        }

        public void MoveToPosition(Vector3 position, float time, Action onComplete)
        {
            moveTween?.Kill();
            moveTween = null;
            if (time <= 0f)
            {
                transform.position = position;
                onComplete?.Invoke();
                return;
            }

            moveTween = transform.DOMove(position, time).OnComplete(() => onComplete?.Invoke());
        }

        /// <summary>Rolls the dough by the pin's speed over this frame.</summary>
        public void RollPizzaDough(PizzaDough dough)
        {
            dough.Roll(rollSpeed * Time.deltaTime);
        }
    }
}
