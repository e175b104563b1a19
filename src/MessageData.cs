/*
 * Asset describing one message: its text id, sender id, year sent, type, and whether it stays
 * listed once read.
 */
using UnityEngine;

namespace SpaceCraft
{
    [CreateAssetMenu(fileName = "MessageData", menuName = "Planet Crafter/MessageData")]
    public class MessageData :ScriptableObject
    {
        public string stringId;
        public string senderStringId;
        public string yearSent;
        public DataConfig.MessageType messageType;
        public bool displayOnMessagesScreenOnceRead;

        /// <summary>
        /// Whitespace is trimmed, so GetMessageDataViaId compares against the trimmed id; a null id
        /// would throw here.
        /// </summary>
        public string GetStringId()
        {
            return stringId.Trim();
        }

        public string GetSenderId()
        {
            return senderStringId.Trim();
        }
        
        /// <summary>
        /// The year is returned as stored, untrimmed, unlike the ids.
        /// </summary>
        public string GetYearSent()
        {
            return yearSent;
        }
        
        public bool GetDisplayOnceRead()
        {
            return displayOnMessagesScreenOnceRead;
        }

        public DataConfig.MessageType GetMessageType()
        {
            return messageType;
        }

    }
}
