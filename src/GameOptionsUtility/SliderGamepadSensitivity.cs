/*
 * Binds a slider to the saved gamepad look sensitivity. The slider range and the stored parameter
 * range are kept separate and converted linearly in each direction. On enable the slider is loaded
 * from the saved value; afterwards each change is converted back and saved.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameOptionsUtility
{
    [RequireComponent(typeof(Slider))]
    public class SliderGamepadSensitivity : MonoBehaviour
    {
        public Vector2 MinMaxParameterValue;
        public Vector2 MinMaxSliderValue = new Vector2(0f, 1f);

        private void OnEnable()
        {
            Slider slider = GetComponent<Slider>();
            InitializeEntries(slider);
            slider.onValueChanged.AddListener(UpdateOptions);
            // Saves the round-tripped value at once, which clamps any stored value outside the
            // parameter range to its nearest end.
            UpdateOptions(slider.value);
        }

        private void OnDisable()
        {
            GetComponent<Slider>().onValueChanged.RemoveListener(UpdateOptions);
        }

        private void InitializeEntries(Slider slider)
        {
            float current = GameOption.Get<ControlOption>().gamepadSensitivity;
            slider.minValue = MinMaxSliderValue.x;
            slider.maxValue = MinMaxSliderValue.y;
            slider.value = current;
            // Leaves the slider at the mapped position without raising onValueChanged.
            slider.SetValueWithoutNotify(ParameterToSlider(current));
        }

        private void UpdateOptions(float value)
        {
            GameOption.Get<ControlOption>().gamepadSensitivity = SliderToParameter(value);
        }

        private float ParameterToSlider(float value)
        {
            // With parameter range 1..5 and slider 0..1, the default 3 gives t = 0.5 and slider
            // 0.5; values below 1 clamp to 0.
            float t = Mathf.InverseLerp(MinMaxParameterValue.x, MinMaxParameterValue.y, value);
            return Mathf.Lerp(MinMaxSliderValue.x, MinMaxSliderValue.y, t);
        }

        private float SliderToParameter(float value)
        {
            float t = Mathf.InverseLerp(MinMaxSliderValue.x, MinMaxSliderValue.y, value);
            // This is the reverse mapping: slider 0.75 gives 1 + 0.75 × 4 = 4.
            return Mathf.Lerp(MinMaxParameterValue.x, MinMaxParameterValue.y, t);
        }
    }
}
