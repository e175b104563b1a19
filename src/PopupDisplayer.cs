using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SpaceCraft;

namespace SpaceCraft
{
    public class PopupDisplayer : MonoBehaviour
    {
        public Image iconContainer;
        public TextMeshProUGUI textPlaceholder;


        /// <summary>
        /// Raising an earlier Invoke is not cancelled here, so an older pending hide can close a
        /// newer popup early.
        /// </summary>
        public void Pop(PopupData _popupData)
        {
            iconContainer.sprite = _popupData.icon;
            textPlaceholder.text = _popupData.text;

            gameObject.SetActive(true);

            // possible since the gameobject we are on is disabled
            // so we active the first parent since we do not have any relevant components
            GetComponentsInParent<Canvas>(true)[0].gameObject.SetActive(true);

            Invoke(nameof(HideAfterDelay), _popupData.displayTime);
        }


        void HideAfterDelay()
        {
            gameObject.SetActive(false);
        }


        public void HideNow()
        {
            gameObject.SetActive(false);
        }


        /// <summary>
        /// Reflects only this object's own active flag, not whether its parents are active.
        /// </summary>
        public bool GetIsActivePopup()
        {
            return gameObject.activeSelf;
        }
    }
}
