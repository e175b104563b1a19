/*
 * Binds a slider to the saved brightness. The slider moves within MinMaxSliderValue, while the
 * stored value lives in MinMaxParameterValue; ParameterToSlider and SliderToParameter convert
 * linearly between the two ranges. On enable the slider is set from the saved value, and every
 * change is then converted back and saved.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameOptionsUtility
{
    [RequireComponent(typeof(Slider))]
    public class SliderBrightness : MonoBehaviour
    {
        public Vector2 MinMaxParameterValue;
        public Vector2 MinMaxSliderValue = new Vector2(0f, 1f);

        private void OnEnable()
        {
            Slider slider = GetComponent<Slider>();
            InitializeEntries(slider);
            slider.onValueChanged.AddListener(UpdateOptions);
            // Writing the current position back at once stores the round-tripped value, which is
            // clamped into the parameter range.
            UpdateOptions(slider.value);
        }

        private void OnDisable()
        {
            GetComponent<Slider>().onValueChanged.RemoveListener(UpdateOptions);
        }

        private void InitializeEntries(Slider slider)
        {
            float current = GameOption.Get<GeneralOption>().brightness;
            slider.minValue = MinMaxSliderValue.x;
            slider.maxValue = MinMaxSliderValue.y;
            slider.value = current;
            // Leaves the slider at the mapped position without raising onValueChanged.
            slider.SetValueWithoutNotify(ParameterToSlider(current));
        }

        private void UpdateOptions(float value)
        {
            GameOption.Get<GeneralOption>().brightness = SliderToParameter(value);
        }

        private float ParameterToSlider(float value)
        {
            // InverseLerp clamps t to 0..1. With parameter range 0..0.4 and slider range 0..1, a
            // brightness of 0.2 gives t = 0.5 and slider 0.5, while 0.6 is pinned to 1.
            float t = Mathf.InverseLerp(MinMaxParameterValue.x, MinMaxParameterValue.y, value);
            return Mathf.Lerp(MinMaxSliderValue.x, MinMaxSliderValue.y, t);
        }

        private float SliderToParameter(float value)
        {
            float t = Mathf.InverseLerp(MinMaxSliderValue.x, MinMaxSliderValue.y, value);
            // This is the reverse mapping: with the same ranges, slider 0.25 gives brightness 0.1.
            return Mathf.Lerp(MinMaxParameterValue.x, MinMaxParameterValue.y, t);
        }
    }
}
