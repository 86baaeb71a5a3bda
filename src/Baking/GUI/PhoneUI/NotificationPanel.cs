/*
 * Shows one app notification at a time with its icon and count, and queues the rest. A new
 * notification is shown at once when idle, merges its count into a queued entry for the same app,
 * replaces the current one for the same app, or joins the queue. The owner must call UpdatePanel
 * with a frame time. After the display time it slides the next queued entry in through the
 * secondary view or resets when the queue is empty. After a reset the main view hides 0.3 real
 * seconds later unless a notification became current meanwhile.
 */
using Baking.GUI.PhoneUI;
using CS.GUI;
using static Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Baking.GUI.PhoneUI
{
    public class NotificationPanel : MonoBehaviour, IPhoneNotificationPanel
    {
        [SerializeField] private RectTransform mainView;
        [SerializeField] private RectTransform secondaryView;

        [SerializeField] private SimpleUITweenAnimation secondaryViewAnimation;

        [SerializeField] private Image mainIcon;
        [SerializeField] private Image secondaryIcon;

        [SerializeField] private Text mainCounter;
        [SerializeField] private Text secondaryCounter;

        /// <summary>
        /// Seconds each notification stays current, counted from the deltaTime passed to
        /// UpdatePanel.
        /// </summary>
        [SerializeField] private float hideNotificationAfterTime;

        /// <summary>
        /// Null means the panel is idle; Visible and QueueNotification both branch on it.
        /// </summary>
        private NotificationData? CurrentNotification { get; set;  }
        public bool Visible { get { return CurrentNotification.HasValue; } }
        private float notificationVisibleForTime = 0f;

        /// <summary>
        /// First-in first-out, and holds at most one entry per app because QueueNotification merges
        /// repeats.
        /// </summary>
        private LinkedList<NotificationData> queuedNotifications = new LinkedList<NotificationData>();

        public void QueueNotification(NotificationData notification)
        {

            // Activated on every call, even when the notification only joins the queue.
            mainView.gameObject.SetActive(true);
            if (!CurrentNotification.HasValue)
            {
                ShowNotification(notification, IsFirst: true);
                return;
            }

            // Any guarantees the loop below reaches a matching node, so node never becomes null
            // there.
            if (queuedNotifications.Any(x => x.mobileApp == notification.mobileApp))
            {
                LinkedListNode<NotificationData> node = queuedNotifications.First;
                while (node.Value.mobileApp != notification.mobileApp)
                {
                    node = node.Next;
                }
                // NotificationData is a value type, so the node's value is copied, its count
                // changed and written back; its sprite and visible flag keep their queued values.
                NotificationData queuedNotification = node.Value;
                queuedNotification.count = notification.count;
                node.Value = queuedNotification;
                return;
            }
            // Reached only when the app is not already queued; the current notification is redrawn
            // on the main view with the new count and its timer restarts.
            if (CurrentNotification?.mobileApp == notification.mobileApp){
                ShowNotification(notification, IsFirst: true);
                return;
            }
          
            queuedNotifications.AddLast(notification);

        }

        public void UpdatePanel(float deltaTime)
        {
            if (!CurrentNotification.HasValue)
            {
                return;
            }

            notificationVisibleForTime += deltaTime;

            // For example, with a display time of 3 seconds at 60 frames per second, the switch
            // happens after about 180 frames.
            if (notificationVisibleForTime >= hideNotificationAfterTime)
            {
                if (queuedNotifications.Count == 0)
                {
                    ResetPanel();
                    return;
                }

                // Without IsFirst this takes the animated secondary path; the entry is dequeued
                // only after it becomes current.
                ShowNotification(queuedNotifications.First.Value);
                queuedNotifications.RemoveFirst();
            }
        }

        public void ResetPanel()
        {
            CurrentNotification = null;
            notificationVisibleForTime = 0f;
            secondaryViewAnimation.ResetToStart(secondaryView);
            // Uses real time, so the delay ignores the time scale; the Visible check skips the
            // hide if a notification arrived during the 0.3 seconds.
            Coroutines.StartWaitForSecondsRealtime(() => 
            {
                if (!Visible)
                {
                    mainView.gameObject.SetActive(false);
                } 
            },
            0.3f
            );
        }

        public void ForceHide()
        {
            mainView.gameObject.SetActive(false);
            ResetPanel();
        }

        private void ShowNotification(NotificationData notification, bool IsFirst = false)
        {
            // Every shown notification gets the full display time, including replacements of the
            // current one.
            notificationVisibleForTime = 0f;
            CurrentNotification = notification;
            if (IsFirst)
            {
                ShowMainNotification(notification);
                return;
            }
            ShowNextNotification(notification);
        }

        private void ShowMainNotification(NotificationData notification)
        {
            // A notification whose visible flag is false still becomes current and runs its timer,
            // but the main view is deactivated.
            mainView.gameObject.SetActive(notification.visible);

            mainIcon.sprite = notification.sprite;
            mainCounter.text = notification.count.ToString();
        }

        private void ShowNextNotification(NotificationData notification)
        {
            secondaryView.gameObject.SetActive(notification.visible);

            secondaryIcon.sprite = notification.sprite;
            secondaryCounter.text = notification.count.ToString();

            // Restarts the slide from its start. The main view keeps the previous icon and count
            // until the animation completes, then takes the new ones while the secondary view
            // hides.
            secondaryViewAnimation.ResetToStart(secondaryView);
            secondaryViewAnimation.AnimateToEnd(secondaryView, onComplete: () =>
            {
                ShowMainNotification(notification);
                secondaryView.gameObject.SetActive(false);
            });
        }
    }
}
