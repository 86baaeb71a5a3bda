/*
 * Base class for game windows. It keeps a static list of open windows, raises opening, opened,
 * closing and closed events, and drives optional alpha and position transitions. OpenWindow
 * records the resting position, registers the window and updates the cursor. When fading or moving
 * in, it also starts a transition coroutine on Game.Coroutines before activating the object.
 * CloseWindow either starts the fade-out coroutine, which ends by calling HideWindow, or hides at
 * once; HideWindow unregisters the window and rechecks the cursor. Only one show/hide coroutine is
 * tracked at a time, and CloseWindow does nothing while one is running.
 */
using DG.Tweening;
using Rewired;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using static Game;

namespace CS.GUI
{
    public abstract class GUIGenericWindow : MonoBehaviour
    {
        public bool blockInput;
        public Selectable selectOnOpen;

        /// <summary>
        /// Shared by every window: OpenWindow adds to it, HideWindow and OnDestroy remove from it,
        /// and AnyWindowActive and IsActive read it. The Contains checks keep each window in the
        /// list at most once.
        /// </summary>
        public static List<GUIGenericWindow> activeWindows = new List<GUIGenericWindow>();

        protected CanvasGroup cvGroup;
        /// <summary>
        /// Looked up lazily and added to the object if missing, so callers always get a
        /// CanvasGroup.
        /// </summary>
        public CanvasGroup CanvasGroup
        {
            get
            {
                if (cvGroup == null)
                {
                    cvGroup = GetComponent<CanvasGroup>();

                    if (cvGroup == null)
                    {
                        cvGroup = gameObject.AddComponent<CanvasGroup>();
                    }
                }

                return cvGroup;
            }
        }

        public virtual bool CanBeShown
        {
            get
            {
                return true;
            }
        }

        public virtual bool ShouldHideCursorForJoystick
        {
            get
            {
                return false;
            }
        }

        public event Action WindowClosing;
        public event Action WindowOpening;
        public event Action WindowOpened;
        public event Action WindowClosed;
        public event Action FadeOutEnded;

        public Vector3 moveInOffset;
        public Vector3 moveOutOffset;
        /// <summary>
        /// Used as the duration of both the in and out transitions. The experience summary also
        /// waits this long before it starts animating.
        /// </summary>
        public float fadeInTime;
        public bool FadeIn, FadeOut;
        public bool MoveFadeIn, MoveFadeOut;

        private bool ShouldFadeIn
        {
            get
            {
                return FadeIn || MoveFadeIn;
            }
        }

        private bool ShouldFadeOut
        {
            get
            {
                return FadeOut || MoveFadeOut;
            }
        }

        public bool FullyVisible
        {
            get
            {
                bool toRet = gameObject.activeInHierarchy;

                if(CanvasGroup != null)
                {
                    toRet &= CanvasGroup.alpha == 1;
                }

                return toRet;
            }
        }

        /// <summary>
        /// Captured on open. The move-in tween returns here, and the fade-out resets the transform
        /// to this position.
        /// </summary>
        private Vector3 windowStartingPosition;

        public static bool AnyWindowActive
        {
            get
            {
                // Input counts as blocked when the screen GUI is active or the checkout tablet is
                // not idle. Only if neither holds are the open windows checked for blockInput.
                bool anyActive = (ScreenUI.ScreenGUI.Me != null && ScreenUI.ScreenGUI.Me.IsActive);

                anyActive |= !CheckoutStandTablet.Idle;

                if (!anyActive)
                {
                    foreach (GUIGenericWindow window in activeWindows)
                    {
                        if (window.blockInput)
                        {
                            anyActive = true;
                            break;
                        }
                    }
                }

                return anyActive;
            }
        }

        public bool IsActive
        {
            get
            {
                return activeWindows.Contains(this);
            }
        }

        public virtual void OpenWindow()
        {
            if (!CanBeShown)
            {
                return;
            }

            OnWindowOpening();

            windowStartingPosition = transform.localPosition;

            // A move-only fade-in keeps full alpha; only FadeIn starts from transparent.
            CanvasGroup.alpha = FadeIn ? 0 : 1;

            if (!activeWindows.Contains(this))
            {
                activeWindows.Add(this);
            }
            // Called after registration, so AnyWindowActive already counts this window.
            CheckCursor(ShouldHideCursorForJoystick);

            if (selectOnOpen != null && selectOnOpen.IsActive())
            {
                selectOnOpen.Select();
            }

            if (ShouldFadeIn)
            {
                // The transition coroutine is started before SetActive(true) and runs on
                // Game.Coroutines, not on this component.
                StartNewShowHideCoroutine(ShowWindowWithAlphaFadeIn());
            }

            gameObject.SetActive(true);

            // WindowOpened fires right away, before any fade-in has finished.
            OnWindowOpened();
        }

        protected Coroutine showHideCoroutine;
        protected void StopCurrentShowHideCoroutine()
        {
            if (showHideCoroutine != null)
            {
                Game.Coroutines.StopCoroutine(showHideCoroutine);
                showHideCoroutine = null;
            }
        }
        private void StartNewShowHideCoroutine(IEnumerator coroutine)
        {
            StopCurrentShowHideCoroutine();
            showHideCoroutine = Game.Coroutines.StartCoroutine(coroutine);
        }

        protected virtual void OnWindowOpening()
        {
            if (WindowOpening != null)
            {
                WindowOpening();
            }
        }

        protected virtual void OnWindowOpened()
        {
            if (WindowOpened != null)
            {
                WindowOpened();
            }
        }

        public virtual void HideWindow()
        {
            gameObject.SetActive(false);

            if (activeWindows.Contains(this))
            {
                activeWindows.Remove(this);
            }
            // Rechecked after removal, so the cursor reflects only the remaining windows.
            CheckCursor(ShouldHideCursorForJoystick);
        }

        public virtual void CloseWindow()
        {
            // A close requested while a fade-in or fade-out is still running is ignored, and the
            // window stays as it is.
            if (showHideCoroutine != null)
            {
                return;
            }

            OnWindowClosing();

            if (ShouldFadeOut)
            {
                StartNewShowHideCoroutine(CloseWindowWithAlphaFadeOut());
            }
            else
            {
                HideWindow();
            }

            // WindowClosed fires synchronously, so with a fade-out it runs before the window is
            // hidden; FadeOutEnded marks the actual end.
            OnWindowClosed();
        }

        protected virtual void OnWindowClosing()
        {
            if (WindowClosing != null)
            {
                WindowClosing();
            }
        }

        protected virtual void OnWindowClosed()
        {
            if (WindowClosed != null)
            {
                WindowClosed();
            }
        }

        /// <summary>
        /// With joystick hiding, the cursor is locked and hidden whenever a joystick is in control.
        /// In every other case it is free and visible only while AnyWindowActive is true.
        /// </summary>
        public static void CheckCursor(bool shouldHideForJoystick = false)
        {
            if (shouldHideForJoystick)
            {
                KitchenServices.KitchenInput.CursorLocked = Game.Input.JoystickControl || !AnyWindowActive;
                KitchenServices.KitchenInput.CursorVisible = !Game.Input.JoystickControl && AnyWindowActive;
            }
            else
            {
                KitchenServices.KitchenInput.CursorLocked = !AnyWindowActive;
                KitchenServices.KitchenInput.CursorVisible = AnyWindowActive;
            }
        }

        public static void HideCursor()
        {
            KitchenServices.KitchenInput.CursorLocked = true;
            KitchenServices.KitchenInput.CursorVisible = false;
        }

        public static bool SelectedObjectIsAChildOf<T>()
        {
            // GetComponentInParent also checks the selected object itself. Returns false when
            // there is no event system or no selection.
            return EventSystem.current && EventSystem.current.currentSelectedGameObject && EventSystem.current.currentSelectedGameObject.GetComponentInParent<T>() != null;
        }

        public static bool SelectedObjectHasComponent<T>()
        {
            return EventSystem.current && EventSystem.current.currentSelectedGameObject && EventSystem.current.currentSelectedGameObject.GetComponent<T>() != null;
        }

        protected IEnumerator ShowWindowWithAlphaFadeIn()
        {
            // Input is blocked for the whole transition and restored at the end.
            CanvasGroup.interactable = false;
            Tweener tw = null;

            if (MoveFadeIn)
            {
                // Jumps by moveInOffset, then tweens back to the recorded resting position over
                // fadeInTime.
                transform.localPosition = transform.localPosition + moveInOffset;
                tw = transform.DOLocalMove(windowStartingPosition, fadeInTime);
            }

            if (FadeIn)
            {
                while (CanvasGroup.alpha < 1)
                {
                    // Unscaled time keeps the fade running while the game's timeScale is 0. For
                    // example, a fadeInTime of 0.5 at 60 frames per second takes about 30 frames.
                    CanvasGroup.alpha += Time.unscaledDeltaTime / fadeInTime;
                    yield return null;
                }
            }
            else if (tw != null)
            {
                // Without a fade the move is the transition, so the routine never ends before
                // StartNewShowHideCoroutine has stored its handle.
                yield return tw.WaitForCompletion();
            }

            CanvasGroup.interactable = true;

            // Clearing the handle lets CloseWindow proceed again.
            showHideCoroutine = null;
        }

        protected IEnumerator CloseWindowWithAlphaFadeOut()
        {
            CanvasGroup.interactable = false;

            // One frame passes before any movement or fading starts.
            yield return null;
            Tweener tw = null;

            if (MoveFadeOut)
            {
                tw = transform.DOLocalMove(transform.localPosition + moveOutOffset, fadeInTime);
            }

            if (FadeOut)
            {
                while (CanvasGroup.alpha > 0)
                {
                    CanvasGroup.alpha -= Time.unscaledDeltaTime / fadeInTime;
                    yield return null;
                }
            }
            else if (tw != null)
            {
                yield return tw.WaitForCompletion();
            }

            // The move tween is stopped once the alpha loop, or without one the move, is done.
            // The transform is then put back at the resting position, so the next open starts
            // from there.
            if (tw != null) tw.Kill();

            yield return null;

            transform.localPosition = windowStartingPosition;
            OnFadeOutEnded();

            // HideWindow deactivates and unregisters the window only after FadeOutEnded has been
            // raised.
            HideWindow();

            showHideCoroutine = null;
        }

        protected virtual void OnDestroy()
        {
            // Keeps destroyed windows out of the static list, which would otherwise keep counting
            // them in AnyWindowActive.
            if (activeWindows.Contains(this))
            {
                activeWindows.Remove(this);
            }
        }

        protected virtual void OnFadeOutEnded()
        {
            if (FadeOutEnded != null)
            {
                FadeOutEnded();
            }
        }
    }
}
