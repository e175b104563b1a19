/*
 * Pairs a message asset with its own read flag.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class Message
    {
        public MessageData messageData;
        public bool isRead;

        /// <summary>
        /// Messages start unread unless _isRead says otherwise.
        /// </summary>
        public Message(MessageData _messageData, bool _isRead = false)
        {
            messageData = _messageData;
            isRead = _isRead;
        }
        public MessageData GetMessageData()
        {
            return messageData;
        }

        public bool GetIsRead()
        {
            return isRead;
        }

        public void SetIsRead(bool _isRead)
        {
            isRead = _isRead;
        }

    }
}
