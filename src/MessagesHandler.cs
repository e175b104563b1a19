/*
 * Keeps the player's received messages and a catalog of every message asset loaded from Resources
 * under Messages/. SetReceivedMessages must run first: it adopts the saved list and appends any
 * default message not already present, without popups. AddNewReceivedMessage skips messages
 * already received by asset reference and can show a popup, while MarkAsRead sets the flag on each
 * entry sharing the given asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class MessagesHandler: MonoBehaviour
    {
        public List<MessageData> defaultReceivedMessages;

        private List<MessageData> allAvailableMessages;
        private List<Message> receivedMessages;

        /// <summary>
        /// Loads lazily and reloads only while the catalog is null or empty, so if no assets are
        /// found the load is retried on the next call.
        /// </summary>
        private void Init()
        {
            if(allAvailableMessages != null && allAvailableMessages.Count > 0)
            {
                return;
            }
            allAvailableMessages = new List<MessageData>(Resources.LoadAll<MessageData>("Messages/"));
        }

        public void SetReceivedMessages(List<Message> _receivedMessageFromDb)
        {
            Init();
            // The list is kept by reference, so later additions also appear in the caller's list.
            receivedMessages = _receivedMessageFromDb;
            foreach (MessageData messageData in defaultReceivedMessages)
            {
                AddNewReceivedMessage(messageData,false);
            }
        }

        public List<Message> GetReceivedMessages()
        {
            return receivedMessages;
        }

        public void MarkAsRead(Message _message)
        {
            foreach(Message message in receivedMessages)
            {
                // Matching is by asset reference, so a different Message object for the same asset
                // still gets marked.
                if(message.GetMessageData() == _message.GetMessageData())
                {
                    message.SetIsRead(true);
                }
            }
        }

        public void AddNewReceivedMessage(MessageData _messageData, bool _showPopup = true)
        {
            // Fails if SetReceivedMessages has not set the list yet, since receivedMessages is
            // still null then.
            if (!MessagesContainsMessage(receivedMessages, _messageData))
            {
                receivedMessages.Add(new Message(_messageData, false));
                if (_showPopup)
                {
                    Managers.GetManager<PopupsHandler>().PopupNewMessage();
                }
            }
        }

        private bool MessagesContainsMessage(List<Message> _messages, MessageData _messageData)
        {
            foreach (Message message in _messages)
            {
                if(message.GetMessageData() == _messageData)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Exact, case-sensitive match against each trimmed id; returns null when none matches.
        /// </summary>
        public MessageData GetMessageDataViaId(string _id)
        {
            Init();
            foreach (MessageData message in allAvailableMessages)
            {
                if (message.GetStringId() == _id)
                {
                    return message;
                }
            }
            return null;
        }
    }
}
