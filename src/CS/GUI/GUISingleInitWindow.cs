/*
 * A menu screen that builds its view the first time it is shown. It remembers where to go back to
 * and what to do when hidden; cancel goes back.
 */
using System;
using UnityEngine;

namespace CS.GUI
{
    public class GUISingleInitWindow : MonoBehaviour, IGUIInitializable
    {
        public bool Initialized { get; set; }

        protected Action OnBack { get; private set; }
        protected Action OnHide { get; private set; }

        protected virtual void InitView()
        {
        }

        public virtual void Show(Action onBack, Action onHide)
        {
            OnBack = onBack;
            OnHide = onHide;
            gameObject.SetActive(true);
            if (!Initialized)
            {
                Initialized = true;
                InitView();
            }
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
            OnHide?.Invoke();
        }

        public virtual void BackToPrevious()
        {
            Hide();
            OnBack?.Invoke();
        }

        protected virtual void Update()
        {
            if (Game.Input.UICancel.GetButtonDown())
            {
                BackToPrevious();
            }
        }
    }
}
