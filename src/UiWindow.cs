using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;

namespace SpaceCraft
{
    /// <summary>
    /// Base for UI windows: it plays the open and close sounds and exposes an identifier and a
    /// post-process flag for subclasses to set.
    /// </summary>
    public class UiWindow : MonoBehaviour
    {
        public TextMeshProUGUI title;

        /// <summary>
        /// Left at the enum's zero value unless a subclass assigns it.
        /// </summary>
        protected DataConfig.UiType uiIdentifier;
        protected bool shouldDisplayPostProcessLayer = true;

        public virtual DataConfig.UiType GetUiIdentifier()
        {
            return uiIdentifier;
        }

        public bool GetShouldDisplayPostProcessLayer()
        {
            return shouldDisplayPostProcessLayer;
        }


        public virtual void OnOpen()
        {
            Managers.GetManager<GlobalAudioHandler>().PlayUiOpen();
        }

        /// <summary>
        /// Hides the group info panel before the close sound plays; overrides need to call the base
        /// method to keep both steps.
        /// </summary>
        public virtual void OnClose()
        {
            Managers.GetManager<DisplayersHandler>().GetGroupInfosDisplayer().Hide();

            Managers.GetManager<GlobalAudioHandler>().PlayUiClose();
        }


        public virtual void CloseAll()
        {
            Managers.GetManager<WindowsHandler>().CloseAllWindows();
        }


        public void ChangeTitle(string _textForTitle)
        {
            // no text for title or no title setup
            if (title == null || _textForTitle == "")
            {
                return;
            }

            title.text = _textForTitle;
        }
    }
}
