/*
 * Shows received messages only when the screen used to open the window is close enough to a built
 * antenna. The title list is filtered by message type. Each title block keeps its index in the
 * full received list, so ClickOnItem can read that list directly. For example, received [world,
 * space, space] filtered to space gives blocks for indexes 1 and 2, and index 1 is shown first.
 * Opening a message shows its localized text and date and marks it read.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiWindowMessages : UiWindow
    {
        public GameObject notCloseEnoughContainer;
        public GameObject closeEnoughContainer;
        public GroupDataConstructible groupAntenna; // If player close to an antenna
        public float maxDistanceWithAntenna;
        public TextMeshProUGUI textContent;
        public TextMeshProUGUI yearContent;
        public GridLayoutGroup messagesTitleBlockGrid; // Opened messages titles
        public GameObject messageTitleBlock; // Opened message title

        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Messages;
            return uiIdentifier;
        }

        public override void OnOpen()
        {
            base.OnOpen();
        }

        public override void OnClose()
        {
            base.OnClose();
        }

        public void DetectAntennaRange(GameObject _screen)
        {
            bool closeEnoughToAntenna = IsCloseEnoughToAntenna(_screen);

            // Exactly one of the two containers is active, based on the same range test.
            closeEnoughContainer.SetActive(closeEnoughToAntenna);

            notCloseEnoughContainer.SetActive(!closeEnoughToAntenna);

            if (closeEnoughToAntenna)
            {
                ListMessages(); // Space only by default
            }
        }

        private bool IsCloseEnoughToAntenna(GameObject _screen)
        {
            // By try, let's make it "realtime", player could build another screen after open
            foreach (WorldObject worldObject in WorldObjectsHandler.GetConstructedWorldObjects())
            {
                // Distance must be strictly below maxDistanceWithAntenna; antennas are searched
                // again on each call, so one built after opening counts.
                if(worldObject.GetGroup() == GroupsHandler.GetGroupViaId(groupAntenna.id) && Vector3.Distance(worldObject.GetPosition(), _screen.transform.position) < maxDistanceWithAntenna)
                {
                    return true;
                }
            }

            return false;
        }

        private void ListMessages(DataConfig.MessageType _messageType = DataConfig.MessageType.FromOuterSpace)
        {
            // Delete everything, refresh later
            GameObjects.DestroyAllChildren(messagesTitleBlockGrid.gameObject, false);

            MessagesHandler messagesHandler = Managers.GetManager<MessagesHandler>();
            WindowsGamepadHandler windowsGamepadHandler = Managers.GetManager<WindowsGamepadHandler>();
            List<Message> messages = messagesHandler.GetReceivedMessages();
            // Stays -1 when no message matches the filter; ClickOnItem then returns at once,
            // leaving both texts empty.
            int firstShownIndex = -1;
            for (int i = 0; i < messages.Count; i++)
            {
                Message message = messages[i];
                if (message.GetMessageData().GetMessageType() == _messageType)
                {
                    if (firstShownIndex < 0)
                    {
                        firstShownIndex = i;
                    }

                    // Refresh everything
                    GameObject instantiated = Instantiate(messageTitleBlock, messagesTitleBlockGrid.transform);
                    MessageTitleBlock titleBlock = instantiated.GetComponent<MessageTitleBlock>();
                    // The index passed is into the full received list, not into the filtered
                    // titles.
                    titleBlock.SetDisplay(i, message.GetMessageData(), message.GetIsRead());

                    // Add event on each title considering index in the refreshed list
                    instantiated.AddComponent<EventGamepadAction>().SetEventGamepadAction(_callBackAction: OnItemClickedViaGamepad, _referenceInt: i, _group: null);

                    // Add the object to list
                    windowsGamepadHandler.SelectForController(instantiated);
                }
            }

            // By default when just opened, the first message the filter shows, none if it shows none
            textContent.text = "";
            yearContent.text = "";
            // The first matching message is opened and so marked read as soon as the list is
            // shown.
            ClickOnItem(firstShownIndex);
        }

        public void OnClickTypeFilterSpace()
        {
            ListMessages(DataConfig.MessageType.FromOuterSpace);
        }

        public void OnClickTypeFilterWorld()
        {
            ListMessages(DataConfig.MessageType.FromWorld);
        }

        private void OnItemClickedViaGamepad(WorldObject _worldObject, Group _group, int _referenceInt)
        {
            ClickOnItem(_referenceInt);
        }

        public void ClickOnItem(int _index)
        {
            MessagesHandler messagesHandler = Managers.GetManager<MessagesHandler>();

            List<Message> receivedMessages = messagesHandler.GetReceivedMessages();
            // Out-of-range indexes, -1 included, are ignored.
            if (_index < 0 || _index >= receivedMessages.Count)
            {
                return;
            }

            Message message = receivedMessages[_index];

            textContent.text = Localization.GetLocalizedString(message.GetMessageData().GetStringId());
            yearContent.text = Readable.GetDateString(message.GetMessageData());

            messagesHandler.MarkAsRead(message);
        }
    }
}
