/*
 * A clickable row in the messages window that shows a localized sender title and a read or unread
 * icon. A pointer press forwards the row's stored index to UiWindowMessages, plays a select sound
 * and marks the row as read.
 */
namespace SpaceCraft
{
    using System.Collections.Generic;
    using UnityEngine;
    using TMPro;
    using UnityEngine.EventSystems;

    public class MessageTitleBlock : MonoBehaviour, IPointerDownHandler
    {
        public TextMeshProUGUI title;
        public GameObject notReadIcon;
        public GameObject readIcon;
        public GameObject background;
        private int indexInList;

        /// <summary>
        /// Set the display of the message block
        /// </summary>
        public void SetDisplay(int _index, MessageData _messageData, bool _isRead)
        {
            // The index is kept so that a click reports the row's position in the list, not the
            // message itself.
            indexInList = _index;
            // The title is the localized Message_From text, a TextMeshPro line break, then the
            // sender id passed through localization.
            title.text = Localization.GetLocalizedString("Message_From") + "<br>" + Localization.GetLocalizedString(_messageData.GetSenderId());
            readIcon.SetActive(_isRead);
            notReadIcon.SetActive(!_isRead);
            // Each call adds a new EventAudio and EventHoverShowHide component to this object.
            gameObject.AddComponent<EventAudio>().SetUiHoverAudio();
            EventHoverShowHide _eventHoverShowHide = gameObject.AddComponent<EventHoverShowHide>();
            List<GameObject> _matchingList = new List<GameObject>();
            _matchingList.Add(background);
            _eventHoverShowHide.SetHoverShowHide(_matchingList);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            ((UiWindowMessages)Managers.GetManager<WindowsHandler>().GetWindowViaUiId(DataConfig.UiType.Messages)).ClickOnItem(indexInList);
            Managers.GetManager<GlobalAudioHandler>().PlayUiSelectElement();
            // The icons are switched here directly, regardless of what ClickOnItem does.
            notReadIcon.SetActive(false);
            readIcon.SetActive(true);
        }
    }
}
