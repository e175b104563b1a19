/*
 * Opens the reader window on the assigned message when acted on, and shows a read prompt on hover.
 * If the message is flagged to display once read, acting also records it as received with the
 * messages handler, passing false. A disabled component does nothing on action.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class ActionReadble : Actionnable
    {
        public MessageData messageData;

        public override void OnAction()
        {
            if (enabled)
            {
                ((UiWindowReader)Managers.GetManager<WindowsHandler>().OpenAndReturnUi(DataConfig.UiType.Reader)).SetMessageLocalizationId(messageData);
                if (messageData.GetDisplayOnceRead())
                {
                    Managers.GetManager<MessagesHandler>().AddNewReceivedMessage(messageData, false);
                }
            }
        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText("UI_message_read", 0f, "");
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode("UI_message_read");
            base.OnHoverOut();
        }
        private void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode("UI_message_read");
        }

    }
}
