/*
 * Oxygen gauge that sets the panting sound at 20 or below. It warns once at 30 or below and once
 * at 16 or below, and plays the death sound at 0. Both warnings are re-armed above 30.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerGaugeOxygen : PlayerGauge
    {
        private bool hasAlertedCritical;
        private bool hasAlertedLow;

        public override void AddToCurrentValue(float _increaseValue)
        {
            base.AddToCurrentValue(_increaseValue);
        }

        // Alert and display critical gauges
        protected override void GaugeVerifications()
        {
            if (!isInited)
            {
                return;
            }

            // Panting is set on every change, independent of the warning flags.
            if (gaugeValue <= 20)
            {
                this.playerAudio.SetIsPanting(true);
            }
            else
            {
                this.playerAudio.SetIsPanting(false);
            }

            if (gaugeValue > 30)
            {
                this.hasAlertedLow = false;
                this.hasAlertedCritical = false;
                return;
            }

            // One warning per change at most; the critical warning waits for a later change after
            // the low one has fired.
            if (gaugeValue <= 30 && !hasAlertedLow)
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_WARN_OXYGEN_LOW", 3);
                globalAudioHandler.PlayAlertLow();
                this.hasAlertedLow = true;
                return;
            }
            else if (gaugeValue <= 16 && !hasAlertedCritical)
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_WARN_OXYGEN_CRITICAL", 3);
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
