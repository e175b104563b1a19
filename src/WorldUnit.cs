/*
 * Base class for a world quantity that builds up over time. DefineFinalValuePerSec sets a
 * per-second rate, and each Compute call adds rate × tick seconds to the total. Subclasses fill
 * the increase and decrease rates, either by summing other units or through
 * SetIncreaseAndDecreaseForWorldObjects. That scan adds up generation from constructed world
 * objects, but only when new ones appear or a reset has been forced. A label index, stepping by
 * powers of 1000, picks the display suffix.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SpaceCraft
{
    public class WorldUnit
    {
        protected float currentTotalValue;
        protected float currentValuePerSec;
        /// <summary>
        /// Positive object generation is summed here and negative generation into
        /// decreaseValuePerSec, so decrease is zero or negative and their sum is the net rate.
        /// </summary>
        protected float increaseValuePerSec;
        protected float decreaseValuePerSec;
        /// <summary>
        /// One label per power-of-1000 step: index 0 covers totals below 1000, index 1 covers
        /// totals below 1,000,000, and so on.
        /// </summary>
        private List<string> unitLabels;
        private int unitLabelIndex;
        private DataConfig.WorldUnitType unitType;

        /// <summary>
        /// Passed by ref to WorldObjectsHandler.HasNewConstructed, which decides from it whether
        /// new objects were built since the last scan.
        /// </summary>
        private float previousKnowWorldObjectsIndex;
        private bool forceResetValues;

        public WorldUnit(float _startingValue, List<string> _unitLabels, DataConfig.WorldUnitType _worldUnitType)
        {
            currentTotalValue = _startingValue;
            unitLabels = _unitLabels;
            unitType = _worldUnitType;
        }

        // SET CURRENT SATE
        public void SetCurrentLabelIndex()
        {
            // Example: a total of 2,500,000 has log base 1000 of about 2.13, so the index is 2.
            // Totals under 1 give a negative log, which Max clamps to 0.
            unitLabelIndex = Mathf.Max(0, Mathf.FloorToInt(Mathf.Log(currentTotalValue, 1000f)));
            // Clamps to the last label. Energy has one label, so its index is always 0 however
            // large the total.
            if (unitLabelIndex > unitLabels.Count - 1) unitLabelIndex = unitLabels.Count - 1;
        }

        public void SetCurrentTotalValue(float _value)
        {
            currentTotalValue = _value;
        }

        public virtual void DefineFinalValuePerSec()
        {
            // Decrease is stored negative, so a plain sum gives the net rate.
            currentValuePerSec = increaseValuePerSec + decreaseValuePerSec;
        }

        public void ResetValuesPerSec()
        {
            increaseValuePerSec = 0;
            decreaseValuePerSec = 0;
        }

        public void Compute(float _tickSeconds)
        {
            // _tickSeconds is the tick length in seconds: 0.1 s at 5/s adds 0.5.
            currentTotalValue += (currentValuePerSec * _tickSeconds);
            // The label index is recomputed after every tick so the display string always follows
            // the current total.
            SetCurrentLabelIndex();
        }

        // ACCESSORS

        public string GetValueString()
        {
            // Example with oxygen labels: a total of 2,500,000 has index 2 and is shown as
            // 2,500,000 / 1000² = "2.50 ppb". At index 0 the raw value is shown without decimals.
            double valueShow = unitLabelIndex < 1 ? currentTotalValue : currentTotalValue / System.Math.Pow(1000d, unitLabelIndex);
            return string.Format(unitLabelIndex < 1 ? "{0:0}" : "{0:0.00}", valueShow) + " " + unitLabels[unitLabelIndex];
        }

        public string GetDisplayStringForValue(float _givenValue, bool _roundFinalNum = true, int _labelIndex = -1)
        {
            // -1 means "derive the index from the value", clamped the same way as
            // SetCurrentLabelIndex. An index passed in explicitly is used as-is, without clamping.
            int indexLabelForGivenValue = _labelIndex == -1 ? Mathf.Min(Mathf.Max(0, Mathf.FloorToInt(Mathf.Log(_givenValue, 1000f))), unitLabels.Count - 1) : _labelIndex;
            double valueShow = indexLabelForGivenValue < 1 ? _givenValue : _givenValue / System.Math.Pow(1000d, indexLabelForGivenValue);
            // _roundFinalNum only matters at index 0. Higher indexes always use two decimals.
            string stringRounding = _roundFinalNum ? "{0:0}" : "{0:0.00}";
            return string.Format(indexLabelForGivenValue < 1 ? stringRounding : "{0:0.00}", valueShow) + " " + unitLabels[indexLabelForGivenValue];
        }

        public float GetValue() { return currentTotalValue; }
        public float GetIncreaseValuePersSec() { return increaseValuePerSec; }
        public float GetDecreaseValuePersSec() { return decreaseValuePerSec; }
        public float GetCurrentValuePersSec() { return currentValuePerSec; }
        /// <summary>
        /// Decrease is negative, so its absolute value is compared. Equal rates count as not
        /// increasing.
        /// </summary>
        public bool IsIncreasing() { return increaseValuePerSec > Mathf.Abs(decreaseValuePerSec); }
        public DataConfig.WorldUnitType GetUnitType() { return unitType; }

        protected bool SetIncreaseAndDecreaseForWorldObjects()
        {
            // HasNewConstructed updates the cursor. forceResetValues makes the scan run even when
            // nothing new was built.
            if (WorldObjectsHandler.HasNewConstructed(ref previousKnowWorldObjectsIndex) || forceResetValues)
            {
                List<WorldObject> worldObjectConstructed = WorldObjectsHandler.GetConstructedWorldObjects();
                // On a null list, the rates and the force flag stay untouched, so the scan is
                // retried on the next call.
                if (worldObjectConstructed == null) return false;
                ResetValuesPerSec();
                float multiplier = 0;
                foreach (WorldObject wo in worldObjectConstructed)
                {
                    float unitGeneration = wo.GetUnitGeneration(unitType);
                    if (unitGeneration > 0) increaseValuePerSec += unitGeneration;
                    else if (unitGeneration < 0) decreaseValuePerSec += unitGeneration;
                    // The multiplier only grows from objects whose constructible group multiplies
                    // this same unit type.
                    if (((GroupConstructible)wo.GetGroup()).GetWorldUnitMultiplied() == unitType) multiplier += wo.GetUnitMultiplier(unitType);
                }
                // Example: increase 10 with two boosters of 0.5 and 1.0 gives a multiplier of 1.5,
                // so the increase becomes 15. With no boosters the factor is 1. The decrease is
                // never multiplied.
                increaseValuePerSec *= multiplier == 0 ? 1 : multiplier;
                forceResetValues = false;
                return true;
            }
            return false;
        }

        // FORCE RESET
        public void ForceResetValues()
        {
            // The flag is consumed, and cleared, by the next successful
            // SetIncreaseAndDecreaseForWorldObjects call.
            forceResetValues = true;
        }
    }
}
