/*
 * Drives the oxygen, thirst and health gauges. A coroutine runs every 0.2 seconds and adds each
 * per-second rate times the interval to its gauge. Rates come from GaugesConsumptionHandler, and
 * the oxygen rate is switched each tick by whether the player is in a breathable volume, is under
 * water, has a rebreather and how far terraformation has progressed. StartGaugesConsumption must
 * be called to start the tick. Equipment changes update the oxygen maximum and the rebreather
 * flag, and Drink, Breath and Eat refill a gauge only when it is not nearly full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerGaugesHandler : MonoBehaviour
    {
        public TerraformStage startBreathMoreStage;
        public TerraformStage noNeedForOxygenStage;
        public GroupData oxygenRebreatherGroupData;

        public PlayerGaugeOxygen gOxygen;
        public PlayerGaugeThirst gThirst;
        public PlayerGaugeHealth gHealth;

        // Predefined change rates (amount of units per seconds at rate_factor = 1)
        private float insideOxygenChangeValuePerSec = 60f;
        /// <summary>
        /// Underwater drain per second before the game's gauge-drain modifier is applied.
        /// </summary>
        private float underWaterOxygenChangeValuePerSec = -3.6f;
        private float oxygenChangeValuePerSec;
        private float healthChangeValuePerSec;
        private float thirstChangeValuePerSec;

        private WorldUnitsHandler worldUnitsHandler;
        private PlayerEffects playerEffects;
        private JsonableGameState currentGameSettings;

        /// <summary>
        /// Recomputed at every tick by SetOutsideOxygenChangeValue.
        /// </summary>
        private float outsideOxygenChangeValuePerSec;

        private bool playerHaveOxygenRebreather = false;
        private bool playerCanBreath;
        private bool playerIsUnderWater = false;
        /// <summary>
        /// Set inside the coroutine loop; StartCoroutine runs up to the first yield at once, so the
        /// flag is true before StartGaugesConsumption returns and later calls start no second loop.
        /// </summary>
        private bool coroutineHasStarted;

        // Called on scene change ---- at this time all managers have been created

        private void Start()
        {
            worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
        }

        // Start gauges consumption Rate Depending on game settings
        public void StartGaugesConsumption()
        {
            // Health and outside oxygen rates are read once here; thirst is read again at every
            // tick.
            this.healthChangeValuePerSec = GaugesConsumptionHandler.GetHealthConsumptionRate();
            this.thirstChangeValuePerSec = GaugesConsumptionHandler.GetThirstConsumptionRate();
            this.outsideOxygenChangeValuePerSec = GaugesConsumptionHandler.GetOxygenConsumptionRate();
            this.playerEffects = this.GetComponent<PlayerEffects>();

            this.currentGameSettings = Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings();

            // Init with outside values -- gauge consumption is dpeanding on place to perform gauge consumption checks
            this.oxygenChangeValuePerSec = this.outsideOxygenChangeValuePerSec;

            // Start Refresh cycle
            if (!this.coroutineHasStarted)
            {
                // Each tick adds rate × 0.2; e.g. a rate of -0.5 per second changes the gauge by
                // -0.1 per tick.
                StartCoroutine(GaugesTick(0.2f));
            }
        }

        public void UpdateGaugesDependingOnEquipment(Inventory equipmentInventory)
        {
            // Reset initial value of oxygen
            this.gOxygen.AddToInitialValue(0);

            foreach (WorldObject worldObject in equipmentInventory.GetInsideWorldObjects())
            {
                GroupItem groupItem = (GroupItem)worldObject.GetGroup();
                if (groupItem.GetEquipableType() == DataConfig.EquipableType.OxygenTank)
                {
                    // Only the first oxygen tank found counts; e.g. a tank of value 75 makes the
                    // maximum 175.
                    this.gOxygen.AddToInitialValue(groupItem.GetGroupValue());
                    break;
                }
            }

        }

        public void SetHasRebreather(Inventory equipmentInventory)
        {
            Group oxygenRebreatherGroup = GroupsHandler.GetGroupViaId(this.oxygenRebreatherGroupData.id);
            // The flag is true when the inventory holds the group whose id is configured in
            // oxygenRebreatherGroupData.
            this.playerHaveOxygenRebreather = equipmentInventory.ContainsItems(new List<Group>() { oxygenRebreatherGroup });
        }

        public void AddOxygen(int _value)
        {
            gOxygen.AddToCurrentValue(_value);
        }

        public void AddWater(int _value)
        {
            gThirst.AddToCurrentValue(_value);
        }

        public void AddHealth(int _value)
        {
            gHealth.AddToCurrentValue(_value);
        }

        // returns if we can add more stuff (position for method)
        public bool IsFullOxygen(float _differencePercent = 0)
        {
            // _differencePercent is applied to the current value; e.g. value 96 at 5 percent gives
            // 96 + 4.8 = 100.8 ≥ 100, so the gauge counts as full.
            return gOxygen.GetValue() + (gOxygen.GetValue() * _differencePercent / 100) >= gOxygen.GetMaxValue();
        }

        public bool IsFullWater(float _differencePercent = 0)
        {
            return gThirst.GetValue() + (gThirst.GetValue() * _differencePercent / 100) >= gThirst.GetMaxValue();
        }

        public bool IsFullHealth(float _differencePercent = 0)
        {
            return gHealth.GetValue() + (gHealth.GetValue() * _differencePercent / 100) >= gHealth.GetMaxValue();
        }

        // Refresh rate
        private IEnumerator GaugesTick(float timeRepeat)
        {
            while (true)
            {
                coroutineHasStarted = true;
                this.SetOutsideOxygenChangeValue(); // Update change value depending on oxygen rebreather and submergion

                // In a breathable volume the gauge refills at 60 per second; otherwise the outside
                // rate computed just above applies.
                this.oxygenChangeValuePerSec = playerCanBreath ? insideOxygenChangeValuePerSec : outsideOxygenChangeValuePerSec;

                // is breathing mask
                if (playerEffects.GetActiveFirstEffectOfType(DataConfig.EffectOnPlayerType.ReduceOxygenConsumption) != null)
                {
                    // Halves whichever rate was just selected.
                    this.oxygenChangeValuePerSec = oxygenChangeValuePerSec / 2;
                }

                this.thirstChangeValuePerSec = playerEffects.GetActiveFirstEffectOfType(DataConfig.EffectOnPlayerType.ReduceWaterConsumption) != null ?
                    GaugesConsumptionHandler.GetThirstConsumptionRate() / 2
                    :
                    GaugesConsumptionHandler.GetThirstConsumptionRate();

                // Each AddToCurrentValue clamps to 0 and the maximum, then runs the gauge's
                // warnings.
                gOxygen.AddToCurrentValue(this.oxygenChangeValuePerSec * timeRepeat);
                gThirst.AddToCurrentValue(this.thirstChangeValuePerSec * timeRepeat);
                this.gHealth.AddToCurrentValue(this.healthChangeValuePerSec * timeRepeat);

                yield return new WaitForSeconds(timeRepeat);
            }
        }

        // Called each time the player Enters or Exits a volume
        public void SetPlayerCanBreathe(bool _isInside)
        {
            // The oxygen sound plays only when entering a breathable volume with less than a third
            // of the maximum.
            if (_isInside && this.gOxygen.GetValue() < this.gOxygen.GetMaxValue() / 3)
            {
                this.GetComponent<PlayerAudio>().PlayConsumeOxygen();
            }
            playerCanBreath = _isInside;
        }

        public void SetPlayerIsUnderWater(bool _isUnderWater)
        {
            playerIsUnderWater = _isUnderWater;
        }

        public PlayerGaugeOxygen GetPlayerGaugeOxygen()
        {
            return gOxygen;
        }

        public PlayerGaugeThirst GetPlayerGaugeThirst()
        {
            return gThirst;
        }

        public PlayerGaugeHealth GetPlayerGaugeHealth()
        {
            return gHealth;
        }

        // Update outside oxygen change value depending on oxygen Rebreather and outside physical conditions
        private void SetOutsideOxygenChangeValue()
        {
            float defaultOutsideOxygenChangeValue = GaugesConsumptionHandler.GetOxygenConsumptionRate();
            // Until the terraformation unit exists, the method returns early: the outside rate
            // keeps its last value and the indicators are not updated.
            if (this.worldUnitsHandler == null || this.worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Terraformation) == null)
            {
                // Is not yet initialised (in tutorial it doesn't exist yet)
                return;
            }
            float currentTerraformationValue = this.worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Terraformation).GetValue();

            this.outsideOxygenChangeValuePerSec = defaultOutsideOxygenChangeValue;

            if (playerIsUnderWater)
            {
                // Under water the default outside rate stays until terraformation passes the stage
                // where oxygen is no longer needed; after that the fixed underwater drain, scaled
                // by the game's drain modifier, applies.
                if (currentTerraformationValue > this.noNeedForOxygenStage.GetStageStartValue())
                {
                    float modifierGaugeDrain = currentGameSettings.GetModifierGaugeDrain();
                    this.outsideOxygenChangeValuePerSec = this.underWaterOxygenChangeValuePerSec * modifierGaugeDrain;
                }
            }
            else
            {
                if (currentTerraformationValue > this.noNeedForOxygenStage.GetStageStartValue())
                {
                    // On land past that stage, outside air refills at the same rate as inside.
                    this.outsideOxygenChangeValuePerSec = this.insideOxygenChangeValuePerSec;
                }
                else if (this.playerHaveOxygenRebreather)
                {
                    // InverseLerp clamps to 0..1; e.g. stage starts at 100 and 300 with a value of
                    // 200 give 0.5, so the drain is half the default rate.
                    float proportion = Mathf.InverseLerp(this.startBreathMoreStage.GetStageStartValue(), this.noNeedForOxygenStage.GetStageStartValue(), currentTerraformationValue);
                    // Lerp from full consumption to no consumption when we reach no breathing need stage
                    this.outsideOxygenChangeValuePerSec = Mathf.Lerp(defaultOutsideOxygenChangeValue, 0, proportion);
                }
            }

            // The decrease text is shown only with a rebreather while still draining, e.g. "-1.2
            // /s". The infinity marker is shown whenever the outside rate is zero or positive.
            this.gOxygen.SetDecreaseValue(this.playerHaveOxygenRebreather && this.outsideOxygenChangeValuePerSec < 0, System.Math.Round(this.outsideOxygenChangeValuePerSec, 1).ToString() + " /s");
            this.gOxygen.SetInfinityStatus(this.outsideOxygenChangeValuePerSec >= 0);
        }

        public bool Drink(int _value)
        {
            // Refused when thirst is within about 5 percent of full, as computed by IsFullWater;
            // the caller gets false and a cursor message is shown.
            if (!this.IsFullWater(5f))
            {
                this.AddWater(_value);
                this.GetComponent<PlayerMainController>().GetPlayerAudio().PlayConsumeWater();
                return true;
            }
            Managers.GetManager<BaseHudHandler>().DisplayCursorText("Alert_already_full", 1.5f);
            return false;
        }

        public bool Breath(int _value)
        {
            // Same 5 percent rule as Drink, applied to oxygen.
            if (!this.IsFullOxygen(5f))
            {
                this.AddOxygen(_value);
                this.GetComponent<PlayerMainController>().GetPlayerAudio().PlayConsumeOxygen();
                return true;
            }
            Managers.GetManager<BaseHudHandler>().DisplayCursorText("Alert_already_full", 1.5f);
            return false;
        }

        public bool Eat(int _value)
        {
            // Same 5 percent rule, applied to the health gauge.
            if (!this.IsFullHealth(5f))
            {
                this.AddHealth(_value);
                this.GetComponent<PlayerMainController>().GetPlayerAudio().PlayConsumeHealth();
                return true;
            }
            Managers.GetManager<BaseHudHandler>().DisplayCursorText("Alert_already_full", 1.5f);
            return false;
        }
    }
}
