/*
 * Two check marks work as an on/off pair: the chosen mark becomes opaque, the other becomes
 * transparent, and the delegate receives the new state. SetStatusOfOnOffButtons goes through the
 * same click methods, so setting the state from code also fires the delegate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiOnOffButtons : MonoBehaviour
    {
        public Image onCheckMark;

        public Image offCheckMark;

        public UiOnOffButtonsClick uiOnOffButtonsClick;

        public void SetStatusOfOnOffButtons(bool _isOn)
        {
            if (_isOn)
            {
                OnClickOn();
            }
            else
            {
                OnClickOff();
            }
        }

        public void OnClickOn()
        {
            onCheckMark.color = new Color(onCheckMark.color.r, onCheckMark.color.g, onCheckMark.color.b, 1f);
            offCheckMark.color = new Color(offCheckMark.color.r, offCheckMark.color.g, offCheckMark.color.b, 0f);
            uiOnOffButtonsClick(true);
        }

        public void OnClickOff()
        {
            onCheckMark.color = new Color(onCheckMark.color.r, onCheckMark.color.g, onCheckMark.color.b, 0f);
            offCheckMark.color = new Color(offCheckMark.color.r, offCheckMark.color.g, offCheckMark.color.b, 1f);
            uiOnOffButtonsClick(false);
        }
    }
}
