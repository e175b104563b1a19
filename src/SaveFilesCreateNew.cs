/*
 * Backs the new-game panel. OnEnable copies the standard settings preset, fills the game-mode
 * dropdown and proposes a free save name. Picking a mode swaps in that mode's preset and renames
 * the save, while the settings panel reports custom settings back through
 * DefineJsonableGameSettings. CreateNewFile writes the save with the current name and settings,
 * then returns to the list.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

namespace SpaceCraft
{
    public class SaveFilesCreateNew : MonoBehaviour
    {
        public SaveFilesSelector saveFilesSelector;
        public TMP_InputField newNameInput;

        public UiDropDownAndHover dropDownGameMode;

        public GameSettingsUi gameSettingsUi;

        public JsonableGameState standardGameSettingPreset;

        JsonableGameState jsonableGameSettings;

        public void OnEnable()
        {
            // A copy is taken so that edits made while creating a game do not change the preset
            // asset.
            jsonableGameSettings = Instantiate(standardGameSettingPreset);
            gameSettingsUi.gameObject.SetActive(false);
            gameSettingsUi.onValidateSettings = DefineJsonableGameSettings;

            SetGameModeDropDown();
            SetNameOfNewSave();
        }
        void SetGameModeDropDown()
        {
            dropDownGameMode.ClearOptions();
            List<string> list = new List<string>();
            List<string> descriptionsList = new List<string>();
            foreach (DataConfig.GameSettingMode mode in System.Enum.GetValues(typeof(DataConfig.GameSettingMode)))
            {
                list.Add(Readable.GetModeLabel(mode));
                descriptionsList.Add(Readable.GetModeDescription(mode));
            }

            dropDownGameMode.AddOptions(list, descriptionsList);
            // The mode's integer value is used as the option index; this lines up with the order
            // the options were added when the enum values run 0, 1, 2 and so on.
            dropDownGameMode.SelectOption((int)jsonableGameSettings.gameMode);
            dropDownGameMode.onChangeSelection += OnChangeSelectionGameMode;
        }

        void SetNameOfNewSave()
        {
            string[] saveFileList = Directory.GetFiles(Application.persistentDataPath, "*.json");
            int index = 1;
            // Tries <mode>-1, <mode>-2 and onward against the existing .json saves; with
            // Standard-1 and Standard-2 present, the field ends as Standard-3. The search stops
            // after 199 candidates and leaves the last one tried in the field.
            for (int i = 1; i < 200; i++)
            {
                string newSaveFileName = (jsonableGameSettings == null
                    ? DataConfig.GameSettingMode.Standard.ToString()
                    : jsonableGameSettings.GetGameMode().ToString())
                    + "-" + index.ToString();
                bool nameAlreadyUsed = false;
                foreach (string file in saveFileList)
                {
                    if (saveFilesSelector.GetNameOfSave(file) == newSaveFileName)
                    {
                        index++;
                        nameAlreadyUsed = true;
                        break;
                    }
                }
                newNameInput.text = newSaveFileName;
                if (!nameAlreadyUsed)
                {
                    break;
                }
            }
        }

        public void CreateNewFile()
        {
            Managers.GetManager<StaticDataHandler>().LoadStaticData();
            JSONExport.CreateNewSaveFile(newNameInput.text, jsonableGameSettings);
            saveFilesSelector.ReturnToList();
        }

        public void OnShowGameSettings()
        {
            int selectedIndex = dropDownGameMode.GetIndexOfSelectedItem();
            // A selected index past the end of the preset list opens the settings panel without
            // loading a preset.
            if (selectedIndex < gameSettingsUi.GetAllAvailableGameSettings().Count)
            {
                gameSettingsUi.SetPresets(gameSettingsUi.GetAllAvailableGameSettings()[selectedIndex]);
            }
            gameSettingsUi.ShowGameSettingsUi(true, "");
        }
        void OnChangeSelectionGameMode(int _index)
        {
            // Choosing an option that has no preset keeps the current settings and opens the panel
            // for editing.
            if (_index >= gameSettingsUi.GetAllAvailableGameSettings().Count)
            {
                gameSettingsUi.ShowGameSettingsUi(true, "");
                return;
            }
            
            jsonableGameSettings = gameSettingsUi.GetAllAvailableGameSettings()[_index];

            SetNameOfNewSave();
            gameSettingsUi.SetPresets(jsonableGameSettings);
        }


        public void DefineJsonableGameSettings(JsonableGameState _jsonableGameSettings)
        {
            jsonableGameSettings = _jsonableGameSettings;
            SetNameOfNewSave();
            SetGameModeDropDown();
        }
    }
}
