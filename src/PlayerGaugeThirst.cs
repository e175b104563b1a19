/*
 * Thirst gauge that warns once at 25 or below and once at 10 or below, and plays the death sound
 * at 0. Both warnings are re-armed above 25.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerGaugeThirst : PlayerGauge
    {
        private bool hasAlertedCritical;
        private bool hasAlertedLow;

        public override void AddToCurrentValue(float _increaseValue)
        {
            base.AddToCurrentValue(_increaseValue);
        }

        protected override void GaugeVerifications()
        {
            if (!isInited)
            {
                return;
            }

            if (gaugeValue > 25)
            {
                this.hasAlertedLow = false;
                this.hasAlertedCritical = false;
                return;
            }

            // Each branch returns, so the critical warning can only fire on a change after the low
            // warning.
            if (gaugeValue <= 25 && !hasAlertedLow)
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_WARN_THIRST_LOW", 3);
                globalAudioHandler.PlayAlertLow();
                this.hasAlertedLow = true;
                return;
            }
            else if (gaugeValue <= 10 && !hasAlertedCritical)
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_WARN_THIRST_CRITICAL", 3);
                globalAudioHandler.PlayAlertCritical();
                this.hasAlertedCritical = true;
                return;
            }
            else if (gaugeValue <= 0)
            {
                this.playerAudio.PlayDie();
            }

        }
    }
}
