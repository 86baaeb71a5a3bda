/*
 * One app notification on the phone: the app it comes from, its icon, how many things it reports,
 * and whether it is shown.
 */
using UnityEngine;

namespace Baking.GUI.PhoneUI
{
    public struct NotificationData
    {
        public MonoBehaviour mobileApp;
        public Sprite sprite;
        public int count;
        public bool visible;
    }
}
