/*
 * Binds a slider to the saved field of view. The slider works in MinMaxSliderValue and the saved
 * value in MinMaxParameterValue, with linear conversion both ways. On enable the slider shows the
 * saved value, and each change is converted and saved.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameOptionsUtility
{
    [RequireComponent(typeof(Slider))]
    public class SliderFov : MonoBehaviour
    {
        public Vector2 MinMaxParameterValue;
        public Vector2 MinMaxSliderValue = new Vector2(0f, 1f);

        private void OnEnable()
        {
            Slider slider = GetComponent<Slider>();
            InitializeEntries(slider);
            slider.onValueChanged.AddListener(UpdateOptions);
            // Saves the round-tripped value at once, clamped into the parameter range; the player
            // only sees it once ControlOption.Apply runs.
            UpdateOptions(slider.value);
        }

        private void OnDisable()
        {
            GetComponent<Slider>().onValueChanged.RemoveListener(UpdateOptions);
        }

        private void InitializeEntries(Slider slider)
        {
            float current = GameOption.Get<ControlOption>().fov;
            slider.minValue = MinMaxSliderValue.x;
            slider.maxValue = MinMaxSliderValue.y;
            slider.value = current;
            // Leaves the slider at the mapped position without raising onValueChanged.
            slider.SetValueWithoutNotify(ParameterToSlider(current));
        }

        private void UpdateOptions(float value)
        {
            GameOption.Get<ControlOption>().fov = SliderToParameter(value);
        }

        private float ParameterToSlider(float value)
        {
            // With parameter range 40..100 and slider 0..1, fov 60 gives t = 20 / 60 ≈ 0.333.
            // InverseLerp clamps, so 120 maps to 1.
            float t = Mathf.InverseLerp(MinMaxParameterValue.x, MinMaxParameterValue.y, value);
            return Mathf.Lerp(MinMaxSliderValue.x, MinMaxSliderValue.y, t);
        }

        private float SliderToParameter(float value)
        {
            float t = Mathf.InverseLerp(MinMaxSliderValue.x, MinMaxSliderValue.y, value);
            // This is the reverse mapping: slider 0.5 gives 40 + 0.5 × 60 = 70.
            return Mathf.Lerp(MinMaxParameterValue.x, MinMaxParameterValue.y, t);
        }
    }
}
