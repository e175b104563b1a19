/*
 * Fills a reader window with one message: the body and the sender are looked up through
 * localization by the message's string and sender ids, and the date text is built from the message
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SpaceCraft;

namespace SpaceCraft
{
    public class UiWindowReader : UiWindow
    {
        public TextMeshProUGUI textPlaceholder;
        public TextMeshProUGUI datePlaceholder;
        public TextMeshProUGUI fromPlaceholder;
        public override DataConfig.UiType GetUiIdentifier()
        {
            // Assigning uiIdentifier here lets the window handler find this window by its Reader
            // type.
            uiIdentifier = DataConfig.UiType.Reader;
            return uiIdentifier;
        }

        public void SetMessageLocalizationId(MessageData _messageData)
        {
            textPlaceholder.text = Localization.GetLocalizedString(_messageData.GetStringId());
            datePlaceholder.text = Readable.GetDateString(_messageData);
            fromPlaceholder.text = Localization.GetLocalizedString(_messageData.GetSenderId());
        }
    }
}
