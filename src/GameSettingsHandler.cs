/*
 * Holds the active JsonableGameState and applies it to the game. It unlocks chosen group families,
 * scales unit generation of every constructible group, and switches creative mode at runtime.
 * InitGameSettings must run first, since every other method reads the stored settings. In the
 * editor, init forces free craft, everything unlocked and zero gauge drain. The gauge drain in
 * force before creative mode is kept in a private field and restored when creative mode is
 * switched off.
 */
namespace SpaceCraft
{
    using System.Collections.Generic;
    using UnityEngine;

    public class GameSettingsHandler : MonoBehaviour
    {
        /// <summary>
        /// Assigned in the inspector. Only each entry's id is used, looked up through GroupsHandler
        /// when unlocking.
        /// </summary>
        public List<GroupData> groupsExtractors;
        public List<GroupData> groupDrones;
        public GroupData groupAutocrafter;
        public GroupData groupTeleporters;
        public GroupData groupSpaceTrading;
        private JsonableGameState gameSettings;
        /// <summary>
        /// Captured when creative mode turns on and written back when it turns off. It stays 0
        /// until TogglePlayMode has turned creative on once, so turning creative off before that
        /// sets the drain to 0.
        /// </summary>
        private float gaugeDrainOutOfCreative;

        // Call to init the game based on some settings
        public void InitGameSettings(JsonableGameState _gameSettings)
        {
            this.gameSettings = _gameSettings;
            // The condition reduces to Application.isEditor, so in editor play these values
            // override whatever the passed state held.
            if (Application.isEditor && true) // DEV
            {
                gameSettings.SetFreeCraft(true);
                gameSettings.SetEverythingUnlocked(true);
                gameSettings.SetGaugeDrain(0f);
            }
        }

        // Add unlocked groups
        public void AddUnlockedGroups()
        {
            // Each flag unlocks its groups independently of the others, and every unlock passes
            // false for both extra flags.
            if (gameSettings.GetUnlockedOreExtractors())
            {
                foreach (GroupData _groupData in groupsExtractors)
                {
                    GroupsHandler.UnlockGroupGlobally(GroupsHandler.GetGroupViaId(_groupData.id), false, false);
                }
            }
            if (gameSettings.GetUnlockedDrones())
            {
                foreach (GroupData _groupData in groupDrones)
                {
                    GroupsHandler.UnlockGroupGlobally(GroupsHandler.GetGroupViaId(_groupData.id), false, false);
                }
            }
            if (gameSettings.GetUnlockedAutocrafters())
            {
                GroupsHandler.UnlockGroupGlobally(GroupsHandler.GetGroupViaId(groupAutocrafter.id), false, false);
            }
            if (gameSettings.GetUnlockedTeleporters())
            {
                GroupsHandler.UnlockGroupGlobally(GroupsHandler.GetGroupViaId(groupTeleporters.id), false, false);
            }
            if (gameSettings.GetUnlockedSpaceTrading())
            {
                GroupsHandler.UnlockGroupGlobally(GroupsHandler.GetGroupViaId(groupSpaceTrading.id), false, false);
            }
        }

        // Change the generation for all of the groups
        public void ChangeGenerationForGroups()
        {
            // Each constructible group gets the power consumption modifier only when it consumes
            // energy. It gets the terraformation pace modifier on all six terraformation units.
            foreach (GroupConstructible _constructible in GroupsHandler.GetGroupsConstructible())
            {
                // Power
                if (_constructible.GetGroupUnitGeneration(DataConfig.WorldUnitType.Energy) < 0)
                {
                    // This applies only when the group's energy generation is below zero. Groups
                    // at 0 or above keep their value.
                    _constructible.AddMultiplierToGroupUnitGeneration(DataConfig.WorldUnitType.Energy, gameSettings.GetPowerConsumptionModifier());
                }
                // Terraformation
                _constructible.AddMultiplierToGroupUnitGeneration(DataConfig.WorldUnitType.Heat, gameSettings.GetTerraformationPaceModifier());
                _constructible.AddMultiplierToGroupUnitGeneration(DataConfig.WorldUnitType.Oxygen, gameSettings.GetTerraformationPaceModifier());
                _constructible.AddMultiplierToGroupUnitGeneration(DataConfig.WorldUnitType.Pressure, gameSettings.GetTerraformationPaceModifier());
                _constructible.AddMultiplierToGroupUnitGeneration(DataConfig.WorldUnitType.Insects, gameSettings.GetTerraformationPaceModifier());
                _constructible.AddMultiplierToGroupUnitGeneration(DataConfig.WorldUnitType.Plants, gameSettings.GetTerraformationPaceModifier());
                _constructible.AddMultiplierToGroupUnitGeneration(DataConfig.WorldUnitType.Animals, gameSettings.GetTerraformationPaceModifier());
            }
        }

        // Getter for the game settings
        public JsonableGameState GetCurrentGameSettings()
        {
            return gameSettings;
        }

        // Toggle play mode : freecraft on or off
        public void TogglePlayMode()
        {
            // Free craft is flipped first, and every following line reads the new value.
            gameSettings.SetFreeCraft(!gameSettings.GetFreeCraft());
            gameSettings.SetEverythingUnlocked(gameSettings.GetFreeCraft()); // Updates everything unlocked in settings as if freecraft was on then it means everything is unlocked
            if (gameSettings.GetFreeCraft())
            {
                // Saved before SetGaugeDrain below sets the drain to 0, so the pre-creative value
                // survives the switch.
                gaugeDrainOutOfCreative = gameSettings.GetModifierGaugeDrain(); // Given back when creative mode goes off
            }
            gameSettings.SetGaugeDrain(gameSettings.GetFreeCraft() ? 0f : gaugeDrainOutOfCreative);
            // This is a fixed English string, not a localization key like the ones used elsewhere.
            string _displayText = gameSettings.GetFreeCraft() ? "Creative mode ON" : "Creative mode OFF"; // Built displayName
            Managers.GetManager<DisplayersHandler>().GetInformationsDisplayer().AddInformation(0.75f, _displayText, DataConfig.UiInformationsType.Tutorial, null);// Displays an information to the player
        }
    }
}
