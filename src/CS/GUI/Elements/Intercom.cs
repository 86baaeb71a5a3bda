/*
 * The kitchen intercom: queued messages from the staff, shown one at a time for a few seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.Elements
{
    public class Intercom : MonoBehaviour
    {
        public enum Speaker
        {
            Manager,
            Cook,
        }

        public enum Attitude
        {
            Positive,
            Negative,
        }

        /// <summary>
        /// Holds text that was localized and formatted when queued; the speaker is used only in the
        /// log line.
        /// </summary>
        private class Message
        {
            public string text;
            public Speaker speaker;
        }

        [SerializeField] private Text messageText;
        [SerializeField] private float secondsPerMessage = 3f;

        /// <summary>
        /// A linked list so important messages can be put in front as cheaply as others go at the
        /// back.
        /// </summary>
        private readonly LinkedList<Message> queue = new LinkedList<Message>();
        private Message shown;
        /// <summary>
        /// Measured in unscaled time, so messages still run out while the game's time scale is
        /// zero.
        /// </summary>
        private float shownUntil;

        public bool HasSomethingToShow => queue.Count > 0;
        public bool ShowsAnything => shown != null;

        /// <summary>Queues a message; its arguments are localization keys too. An important one goes first.</summary>
        public void Enqueue(string textKey, Speaker speaker, Attitude attitude, string[] args, bool important)
        {
            string text = Localization.Get(textKey);
            if (args != null && args.Length > 0)
            {
                // Each argument is itself a localization key, translated before it fills the
                // translated text's format slots.
                text = string.Format(text, System.Array.ConvertAll(args, a => (object)Localization.Get(a)));
            }

            var message = new Message { text = text, speaker = speaker };
            if (important)
            {
                // An important message also goes ahead of earlier important ones still waiting, so
                // the newest is shown first.
                queue.AddFirst(message);
            }
            else
            {
                queue.AddLast(message);
            }
        }

        private void Update()
        {
            if (shown != null && Time.unscaledTime < shownUntil)
            {
                return;
            }

            // Once the time is up the text is cleared, so an empty queue leaves the intercom
            // blank.
            shown = null;
            messageText.text = string.Empty;

            if (queue.Count == 0)
            {
                return;
            }

            shown = queue.First.Value;
            // The message leaves the queue as it is shown, so HasSomethingToShow counts only
            // waiting ones.
            queue.RemoveFirst();
            shownUntil = Time.unscaledTime + secondsPerMessage;
            messageText.text = shown.text;
            Debug.Log($"Intercom ({shown.speaker}): {shown.text}");
        }
    }
}
