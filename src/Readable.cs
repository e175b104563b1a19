/*
 * Turns game data into player-facing text. Each method builds a localization key from a prefix
 * plus an id or enum name, and some add fixed formatting around the result.
 */
using UnityEngine;

namespace SpaceCraft
{
    public static class Readable
    {
        public static string GetGroupName(Group _group)
        {
            // The group's id is appended to the name-id prefix to form the key.
            string groupNameLocalized = Localization.GetLocalizedString(GameConfig.localizationGroupNameId + _group.GetId());

            // name hasnt been localized then we provide the id
            if (groupNameLocalized != "")
            {
                return groupNameLocalized;
            }

            return _group.GetId();
        }


        public static string GetGroupDescription(Group _group)
        {
            return Localization.GetLocalizedString(GameConfig.localizationGroupDescriptionId + _group.GetId());
        }


        public static string GetGroupCategory(DataConfig.GroupCategory _groupCategory)
        {
            // The enum is appended by name, so the key ends with the value's identifier, not its
            // number.
            return Localization.GetLocalizedString(GameConfig.localizationGroupCategoryId + _groupCategory);
        }


        public static string GetReadableUnitGeneration(DataConfig.WorldUnitType _worldUnitType, float _unitValue)
        {
            // The number uses its default string form: a label "Heat" and a value 2.5 give "Heat :
            // 2.5 /s".
            return Localization.GetLocalizedString(GameConfig.localizationWorldUnitId + _worldUnitType) + " : " + _unitValue + " /s";
        }


        public static string GetWorldUnitLabel(DataConfig.WorldUnitType _worldUnitType)
        {
            return Localization.GetLocalizedString(GameConfig.localizationWorldUnitId + _worldUnitType);
        }


        public static string GetMultiplerLabel(DataConfig.WorldUnitType _worldUnitType)
        {
            return Localization.GetLocalizedString(GameConfig.localizationMultiplierId + _worldUnitType);
        }


        public static string GetTerraformStageName(TerraformStage _terraStage)
        {
            return Localization.GetLocalizedString(GameConfig.localizationTerraStageId + _terraStage.GetTerraId());
        }


        public static string GetDateString(MessageData _messageData)
        {
            // The result is the localized word, a space, and the year the message was sent.
            return Localization.GetLocalizedString("Message_Date") + " " + _messageData.GetYearSent();
        }


        public static string GetModeLabel(DataConfig.GameSettingMode _gameMode)
        {
            return Localization.GetLocalizedString("GameMode_" + _gameMode);
        }


        public static string GetModeDescription(DataConfig.GameSettingMode _gameMode)
        {
            return Localization.GetLocalizedString("GameMode_Desc_" + _gameMode);
        }


        public static string GetGameSettingsLabel(string _variableNameOfJsonableGameSettings)
        {
            // Called with JsonableGameState field names, so "freeCraft" looks up
            // "GameSettings_freeCraft".
            return Localization.GetLocalizedString("GameSettings_" + _variableNameOfJsonableGameSettings);
        }


        public static string GetGameSettingsInfos(string _variableNameOfJsonableGameSettings)
        {
            // Uses the same field-name keys as the label method above, with "GameSettings_Infos_"
            // in front.
            return Localization.GetLocalizedString("GameSettings_Infos_" + _variableNameOfJsonableGameSettings);
        }
    }
}
