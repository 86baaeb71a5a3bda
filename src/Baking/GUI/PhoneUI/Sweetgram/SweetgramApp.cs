/*
 * The phone's Sweetgram app, where the bakery posts its photos. It reports on the phone's
 * notification panel the reactions the bakery has gained since the app was last opened.
 */
using UnityEngine;

namespace Baking.GUI.PhoneUI.Sweetgram
{
    public class SweetgramApp : MonoBehaviour
    {
        [SerializeField] private Sprite icon;

        private int unseenReactions;

        private void Start()
        {
            Game.Services.GetService<BakingService>().PlayerStats.ReactionGained += OnReactionGained;
        }

        private void OnEnable()
        {
            unseenReactions = 0;
        }

        private void OnDestroy()
        {
            BakingService service = Game.Services.GetService<BakingService>();
            if (service != null)
            {
                service.PlayerStats.ReactionGained -= OnReactionGained;
            }
        }

        private void OnReactionGained(SocialReactionType type, SocialReactionSource source, int amount)
        {
            unseenReactions += amount;
            PhoneController.Me.NotificationPanel.QueueNotification(new NotificationData { mobileApp = this, sprite = icon, count = unseenReactions, visible = true });
        }
    }
}
