/*
 * Float slider with a label, value text and tooltip. Each slide rounds the value to one decimal,
 * updates the text and notifies the optional delegate.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiSliderFloat : MonoBehaviour
    {
        public TextMeshProUGUI textLabel;

        public TextMeshProUGUI textValue;

        public Slider slider;

        public UiTooltip uiTooltip;

        public OnChangeSliderFloat onChangeSliderFloat;

        /// <summary>
        /// The limits are set before the value so the value is held within the new range. The
        /// displayed text uses _value as passed, not rounded.
        /// </summary>
        public void SetDataForSlider(float _value, float _min, float _max, string _label, string _tooltipText = null)
        {
            slider.minValue = _min;
            slider.maxValue = _max;
            slider.value = _value;
            textLabel.text = _label;
            textValue.text = _value.ToString();
            uiTooltip.SetTooltipText(_tooltipText);
        }

        public float GetValue()
        {
            return slider.value;
        }

        public void OnSlide()
        {
            // Keeps one decimal place. For example, 2.46 is stored and shown as 2.5.
            slider.value = (float)Math.Round((double)slider.value, 1);
            textValue.text = slider.value.ToString();
            if (onChangeSliderFloat != null)
            {
                onChangeSliderFloat();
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
