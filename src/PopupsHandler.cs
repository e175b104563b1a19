/*
 * Queues popup notifications and shows them one at a time. The public Pop methods only append to a
 * list. A coroutine started in Start checks the list every second and hands the oldest entry to
 * PopupDisplayer, then plays the alert sound. An entry is shown when no popup is active, or at
 * once when it is flagged as forced.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SpaceCraft;

namespace SpaceCraft
{
    public class PopupsHandler : MonoBehaviour
    {
        /// <summary>
        /// Used as a first-in, first-out queue: entries are added at the end and taken from index
        /// 0.
        /// </summary>
        List<PopupData> popupsToPop = new List<PopupData>();
        public PopupDisplayer popupDisplayer;
        public AudioSource soundContainerAlert;
        public Sprite newMessageIcon;
        public Sprite tokensIcon;
        AudioResourcesHandler audioResourcesHandler;


        void Start()
        {
            audioResourcesHandler = Managers.GetManager<AudioResourcesHandler>();
            // The queue is checked once per second for as long as this component runs.
            StartCoroutine(TryToDisplayPopup(1f));
        }


        public void PopNewUnlockable(Group _group, bool _forceDisplayImmediate = false)
        {
            PopupData popupToAdd = new PopupData(_group.GetImage(), Localization.GetLocalizedString("Alert_new_blueprint_unlocked") + " : " + Readable.GetGroupName(_group), 5f, _forceDisplayImmediate);
            AddToList(popupToAdd);
        }


        public void PopupNewMessage()
        {
            PopupData popupToAdd = new PopupData(newMessageIcon, Localization.GetLocalizedString("Alert_new_message"), 5f, false);
            AddToList(popupToAdd);
        }


        public void PopupNewTokens(int _number)
        {
            // Token popups are always forced, so they replace whatever popup is currently shown.
            PopupData popupToAdd = new PopupData(tokensIcon, Localization.GetLocalizedString("Alert_new_tokens_gained") + " : " + _number, 5f, true);
            AddToList(popupToAdd);
        }


        void AddToList(PopupData _popup)
        {
            popupsToPop.Add(_popup);
        }


        IEnumerator TryToDisplayPopup(float timeRepeat)
        {
            while (true)
            {
                // While IsTrailerBuild is true, nothing is shown and entries stay in the queue.
                if (!GameConfig.IsTrailerBuild && popupsToPop.Count > 0)
                {
                    // if popup isnt display or if should pop immediate
                    if (!popupDisplayer.GetIsActivePopup() || popupsToPop[0].forceDisplayImmediate)
                    {
                        if (popupsToPop[0].forceDisplayImmediate)
                        {
                            popupDisplayer.HideNow();
                        }

                        popupDisplayer.Pop(popupsToPop[0]);
                        // The entry is removed only after it has been handed to the displayer.
                        popupsToPop.RemoveAt(0);

                        soundContainerAlert.PlayOneShot(audioResourcesHandler.alertUnlockableUnlocked);
                    }
                }

                yield return new WaitForSeconds(timeRepeat);
            }
        }
    }
}
