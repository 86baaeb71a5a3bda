/*
 * The phone's panel of app notifications, which its owner updates each frame.
 */
namespace Baking.GUI.PhoneUI
{
    public interface IPhoneNotificationPanel
    {
        void QueueNotification(NotificationData notification);
    }
}
