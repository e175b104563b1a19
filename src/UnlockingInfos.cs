namespace SpaceCraft
{
    /// <summary>
    /// Holds which world unit unlocks a group and the value at which it unlocks.
    /// </summary>
    public class UnlockingInfos
    {
        // simple class to define at wich value a group willbe unlocked and by which WorldUnit

        // constructor 1
        public UnlockingInfos(DataConfig.WorldUnitType _worldUnitType, float _unlockingValue)
        {
            worldUnitType = _worldUnitType;
            unlockingValue = _unlockingValue;
            SetWorldUnitHandler();
        }

        // constructor 2
        public UnlockingInfos(TerraformStage _terraformStage)
        {
            worldUnitType = _terraformStage.GetWorldUnitType();
            unlockingValue = _terraformStage.GetStageStartValue();
            SetWorldUnitHandler();
        }

        public DataConfig.WorldUnitType GetWorldUnit()
        {
            return worldUnitType;
        }

        public float GetUnlockingValue()
        {
            return unlockingValue;
        }

        /// <summary>
        /// Unlocked once the unit's current value is at or above the threshold; example: threshold
        /// 50, value 50 is unlocked.
        /// </summary>
        public bool GetIsUnlocked()
        {
            SetWorldUnitHandler();
            // special case where no unlockind required
            if (worldUnitType == DataConfig.WorldUnitType.Null) { return false; }

            // right case toward simulated worldunit
            return unlockingValue <= worldUnitsHandler.GetUnit(worldUnitType).GetValue();
        }
        private void SetWorldUnitHandler()
        {
            if (worldUnitsHandler == null)
            {
                worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            }
        }

        public void SetIsUnlockedViaBlueprint(bool _isUnlockedViaBlueprint)
        {
            isUnlockedViaBlueprint = _isUnlockedViaBlueprint;
        }

        public bool GetIsUnlockedViaBlueprint()
        {
            // if thie group if under the blueprint requirement
            return isUnlockedViaBlueprint;
        }
        // datas
        private DataConfig.WorldUnitType worldUnitType;
        private float unlockingValue;

        // blueprint
        private bool isUnlockedViaBlueprint;
        /// <summary>
        /// Shared by all instances and looked up lazily, since it may not exist when the object is
        /// built.
        /// </summary>
        private static WorldUnitsHandler worldUnitsHandler; // staticized for optimsation
    }
}
