/*
 * The phone's panel of app notifications, which its owner updates each frame.
 */
namespace Baking.GUI.PhoneUI
{
    public interface IPhoneNotificationPanel
    {
        bool Visible { get; }
        void QueueNotification(NotificationData notification);
        void UpdatePanel(float deltaTime);
        void ResetPanel();
        void ForceHide();
    }
}
