/*
 * Health gauge that warns once when the value drops to 25 or below, warns once more at 10 or
 * below, and plays the death sound at 0. The warnings are re-armed after the value rises above 25.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerGaugeHealth : PlayerGauge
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

            // Each branch returns, so one change fires at most one warning; a drop from 30
            // straight to 5 gives the low warning now and the critical warning on the next change.
            if (gaugeValue <= 25 && !hasAlertedLow)
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_WARN_FOOD_LOW", 3);
                globalAudioHandler.PlayAlertLow();
                this.hasAlertedLow = true;
                return;
            }
            else if (gaugeValue <= 10 && !hasAlertedCritical)
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_WARN_FOOD_CRITICAL", 3);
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
