/*
 * Tooltip object that hides itself on Start. The text can be set and shown in one call, or set
 * first through SetTooltipText and shown later by the parameterless ShowTooltip, as UiSliderFloat
 * does.
 */
using TMPro;
using UnityEngine;

namespace SpaceCraft
{
    [RequireComponent(typeof(TMP_Dropdown))]
    public class UiTooltip : MonoBehaviour
    {
        public TextMeshProUGUI hoverTextPlaceHolder;

        private void Start()
        {
            base.gameObject.SetActive(false);
        }

        public void ShowTooltip(string _text)
        {
            hoverTextPlaceHolder.text = _text;
            base.gameObject.SetActive(true);
        }

        public void ShowTooltip()
        {
            base.gameObject.SetActive(true);
        }

        public void SetTooltipText(string _text)
        {
            hoverTextPlaceHolder.text = _text;
        }

        public void HideTooltip()
        {
            base.gameObject.SetActive(false);
        }
    }
}
