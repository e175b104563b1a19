/*
 * A toggle button with a label and a hover tooltip, whose check mark is shown or hidden through
 * its alpha. Clicking flips the state and fires onChangeButtonBool. SetState changes the state
 * from code without firing the callback.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiButtonBool : MonoBehaviour
    {
        public Image checkMark;
        public TextMeshProUGUI label;
        public UiTooltip uiTooltip;
        private bool state;

        public OnChangeButtonBool onChangeButtonBool;

        public void SetState(bool _state)
        {
            state = _state;
            SetStatus();
        }

        public void SetButtonBoolLabel(string _label)
        {
            label.text = _label;
        }

        public void SetTooltipText(string _tooltipText)
        {
            uiTooltip.SetTooltipText(_tooltipText);
        }

        private void SetStatus()
        {
            // Only alpha changes, so the check mark keeps its tint and its place in the layout.
            checkMark.color = new Color(checkMark.color.r, checkMark.color.g, checkMark.color.b, state ? 1f : 0f);
        }

        public bool GetStatus()
        {
            return state;
        }

        public void OnClick()
        {
            state = !state;
            SetStatus();
            if (onChangeButtonBool != null)
            {
                onChangeButtonBool.Invoke();
            }
        }

        public void OnHover()
        {
            uiTooltip.ShowTooltip();
        }

        public void OnHoverOut()
        {
            uiTooltip.HideTooltip();
        }

    }
}
