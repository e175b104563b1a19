/*
 * Base class for one player gauge: a value kept between 0 and a maximum, shown on a slider, with
 * the maximum shown as text. Optional indicators show a per-second decrease text or an infinity
 * marker. Start initializes only once, guarded by isInited, and AddToInitialValue calls it too, so
 * the gauge is ready even if that call comes before Unity runs Start. After each change,
 * subclasses react through GaugeVerifications.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SpaceCraft
{

    public class PlayerGauge : MonoBehaviour
    {
        public Slider gaugeSlider;
        public TextMeshProUGUI valueText;
        public TextMeshProUGUI decreaseText;

        public GameObject infitinityContainer;
        protected float gaugeValue;

        /// <summary>
        /// Base maximum; equipment can raise it through AddToInitialValue.
        /// </summary>
        private float initialValue = 100;
        private float maxValue;
        protected bool isInited;

        protected PlayerAudio playerAudio;
        protected GlobalAudioHandler globalAudioHandler;


        // Start is called before the first frame update
        void Start()
        {
            if (isInited)
            {
                return;
            }

            // A value of zero counts as not set and becomes 100; SetValueOnInit also ignores 0 for
            // the same reason.
            if (gaugeValue == 0)
            {
                this.gaugeValue = this.initialValue;
            }

            SetMaxValue(this.initialValue);
            this.globalAudioHandler = Managers.GetManager<GlobalAudioHandler>();
            this.playerAudio = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerAudio();

            this.decreaseText.gameObject.transform.parent.gameObject.SetActive(false);
            this.infitinityContainer.SetActive(false);

            isInited = true;
            UpdateDisplay();
        }

        public void AddToInitialValue(float _valueAdded)
        {
            // Example: AddToInitialValue(50) sets the maximum to 150, and AddToInitialValue(0)
            // brings it back to 100.
            Start();
            SetMaxValue(this.initialValue + _valueAdded);
        }

        private void SetMaxValue(float _newMaxValue)
        {
            this.maxValue = _newMaxValue;

            if (this.gaugeSlider != null)
            {
                this.gaugeSlider.maxValue = this.maxValue;
            }

            // Lowering the maximum clamps the current value down to it.
            if (this.gaugeValue > this.maxValue)
            {
                this.gaugeValue = this.maxValue;
            }

            if (this.valueText != null)
            {
                // The value text shows the maximum, not the current value.
                this.valueText.text = this.maxValue.ToString();
            }
        }

        public float GetValue()
        {
            // Before initialization the base maximum of 100 is reported.
            if (!isInited)
            {
                return initialValue;
            }

            return gaugeValue;
        }

        public float GetMaxValue()
        {
            return maxValue;
        }

        public virtual void AddToCurrentValue(float _increaseValue)
        {
            this.gaugeValue += _increaseValue;
            // Captured after adding but before clamping. Example: 95 + 10 = 105 is clamped to 100,
            // and 3 - 5 = -2 becomes 0.
            float prevGaugeValue = gaugeValue;

            if (gaugeValue > maxValue)
            {
                gaugeValue = maxValue;
            }

            if (prevGaugeValue < 0)
            {
                gaugeValue = 0;
            }

            GaugeVerifications();
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {

            if (this.gaugeSlider != null)
            {
                this.gaugeSlider.value = this.gaugeValue;
            }
        }

        protected virtual void GaugeVerifications()
        {

        }

        public void SetValueOnInit(float _gaugeValue)
        {
            // Zero is ignored, so Start later replaces it with the base value.
            if (_gaugeValue == 0)
            {
                return;
            }

            this.gaugeValue = _gaugeValue;
            UpdateDisplay();
        }

        public void SetDecreaseValue(bool _show, string _text = "")
        {
            this.decreaseText.gameObject.transform.parent.gameObject.SetActive(_show);
            // The text is reassigned only when it changes, and a new text hides the infinity
            // marker.
            if (this.decreaseText.text != _text)
            {
                this.decreaseText.text = _text;
                this.infitinityContainer.SetActive(false);
            }
        }

        public void SetInfinityStatus(bool _show)
        {
            this.infitinityContainer.SetActive(_show);
        }
    }
}
