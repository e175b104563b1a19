/*
 * Builds the game-settings form from a JsonableGameState and writes the edited values back into
 * it. CreateUiWithPreset clones a preset and destroys the previous controls. It then creates one
 * drop-down per enum setting, one toggle per bool field and one slider per double field.
 * Reflection links each control to the field with the same name as its dictionary key. Changing
 * the game mode rebuilds the form from the matching preset. Any other change switches the mode
 * drop-down to Custom and shows a warning. GetJsonableGameState and OnClickValidateSettings copy
 * the control values back into the clone before returning or passing it on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using TMPro;

namespace SpaceCraft
{
    public class GameSettingsUi : MonoBehaviour
    {
        /// <summary>
        /// Indexed by the position of an entry in the game-mode drop-down, both when building the
        /// default form and in OnChangeGameMode.
        /// </summary>
        public List<JsonableGameState> jsonableGameStatePresests;
        /// <summary>
        /// Holds the clone currently being edited, or, after SetPresets, the state passed in until
        /// the next ShowGameSettingsUi clones it.
        /// </summary>
        JsonableGameState jsonableGameStateActiv = null;
        public GameObject dropDownAndHoverGameObject;
        public GameObject buttonBoolGameObject;
        public GameObject sliderFloatGameObject;
        public GameObject gridLeftContainer;
        public GameObject gridRightContainer;
        public GameObject warningContainer;
        public GameObject buttonValidate;
        public TextMeshProUGUI titleText;
        public OnValidateSettings onValidateSettings;
        /// <summary>
        /// Keys must equal public field names of JsonableGameState, because every read and write of
        /// a value goes through GetField(key).
        /// </summary>
        Dictionary<string, UiDropDownAndHover> uiDropDowns;
        Dictionary<string, UiButtonBool> uiButtonsBool;
        Dictionary<string, UiSliderFloat> uiSlidersFloat;
        /// <summary>
        /// Captured by ShowGameSettingsUi and applied to all controls by SetInteractibleStatus at
        /// the end of each rebuild.
        /// </summary>
        bool canEdit;

        public void ShowGameSettingsUi(bool _canEdit, string _title = "")
        {
            gameObject.SetActive(true);

            canEdit = _canEdit;

            // An empty title falls back to the localized default heading.
            titleText.text = _title == "" ? Localization.GetLocalizedString("Menu_GameSettings_title") : _title;

            if (jsonableGameStateActiv != null)
            {
                CreateUiWithPreset(jsonableGameStateActiv);
            }
            else
            {
                // With no state set yet, the preset at index 1 is used, so the list needs at least
                // two entries.
                CreateUiWithPreset(jsonableGameStatePresests[1]);
            }
        }


        public void SetPresets(JsonableGameState _jsonablePreset)
        {
            jsonableGameStateActiv = _jsonablePreset;
        }


        void CreateUiWithPreset(JsonableGameState _jsonablePreset)
        {
            // Instantiate clones the preset, so edits land in the copy rather than in the preset
            // object passed in.
            jsonableGameStateActiv = Instantiate(_jsonablePreset);

            GameObjects.DestroyAllChildren(gridLeftContainer);
            GameObjects.DestroyAllChildren(gridRightContainer);

            // set UI variables
            uiDropDowns = new Dictionary<string, UiDropDownAndHover>();
            uiButtonsBool = new Dictionary<string, UiButtonBool>();
            uiSlidersFloat = new Dictionary<string, UiSliderFloat>();

            // populate json var with UI var
            // careful of name of keys they are mapped to be the same in relfection
            uiButtonsBool.Add("freeCraft", null);
            uiButtonsBool.Add("unlockedEverything", null);
            uiButtonsBool.Add("unlockedAutocrafter", null);
            uiButtonsBool.Add("unlockedDrones", null);
            uiButtonsBool.Add("unlockedOreExtrators", null);
            uiButtonsBool.Add("unlockedSpaceTrading", null);
            uiButtonsBool.Add("unlockedTeleporters", null);
            uiButtonsBool.Add("randomizeMineables", null);

            // These keys must name double fields, because SetFloatValues casts the field value to
            // double.
            uiSlidersFloat.Add("modifierTerraformationPace", null);
            uiSlidersFloat.Add("modifierGaugeDrain", null);
            uiSlidersFloat.Add("modifierMeteoOccurence", null);
            uiSlidersFloat.Add("modifierPowerConsumption", null);

            // The order matters: the handler attached below needs the "unlockedEverything" control
            // that SetBoolValues creates. SetInteractibleStatus must run last so that it finds
            // every new control.
            SetDropDownsValues();

            SetBoolValues();

            SetFloatValues();

            // A freshly loaded preset counts as unmodified, so the warning starts hidden.
            SetWarningStatus(false);

            uiButtonsBool["unlockedEverything"].onChangeButtonBool += OnChangeUnlockEverything;

            SetInteractibleStatus();
        }


        void SetDropDownsValues()
        {
            // Game mode
            DataConfig.GameSettingMode[] gameModes = (DataConfig.GameSettingMode[])Enum.GetValues(typeof(DataConfig.GameSettingMode));
            UiDropDownAndHover uiDropDownGameMode = CreateDropDown(gameModes, "GameMode_");
            // The selected option is the position of the state's value in the enum's value array,
            // which matches the option order built by CreateDropDown.
            uiDropDownGameMode.SelectOption(Array.IndexOf(Enum.GetValues(typeof(DataConfig.GameSettingMode)), jsonableGameStateActiv.gameMode));
            uiDropDowns.Add("gameMode", uiDropDownGameMode);
            // Only the mode drop-down reloads presets; the other two drop-downs switch the mode to
            // Custom instead.
            uiDropDownGameMode.onChangeSelection += OnChangeGameMode;

            // Game start location
            DataConfig.GameSettingStartLocation[] gameStartLocations = (DataConfig.GameSettingStartLocation[])Enum.GetValues(typeof(DataConfig.GameSettingStartLocation));
            UiDropDownAndHover uiDropDownGameStartLocation = CreateDropDown(gameStartLocations, "SpawnLocation_");
            uiDropDownGameStartLocation.SelectOption(Array.IndexOf(Enum.GetValues(typeof(DataConfig.GameSettingStartLocation)), jsonableGameStateActiv.gameStartLocation));
            uiDropDowns.Add("gameStartLocation", uiDropDownGameStartLocation);
            uiDropDownGameStartLocation.onChangeSelection += OnChangeDropDowns;

            // Game dying consequences
            DataConfig.GameSettingDyingConsequences[] gameDyingConsequences = (DataConfig.GameSettingDyingConsequences[])Enum.GetValues(typeof(DataConfig.GameSettingDyingConsequences));
            UiDropDownAndHover uiDropDownGameDyingConsequences = CreateDropDown(gameDyingConsequences, "GameSetting_Dying_");
            uiDropDownGameDyingConsequences.SelectOption(Array.IndexOf(Enum.GetValues(typeof(DataConfig.GameSettingDyingConsequences)), jsonableGameStateActiv.gameDyingConsequences));
            uiDropDowns.Add("gameDyingConsequences", uiDropDownGameDyingConsequences);
            uiDropDownGameDyingConsequences.onChangeSelection += OnChangeDropDowns;
        }


        /// <summary>
        /// Option order follows the given array, with the localization keys built as code + value
        /// and code + "Desc_" + value.
        /// </summary>
        UiDropDownAndHover CreateDropDown<T>(T[] enumValues, string _localizationCode)
        {
            List<string> localizedOptions = new List<string>();
            List<string> localizedOptionsDesc = new List<string>();

            // Drop-downs, like sliders, are placed in the left grid; bool toggles go in the right
            // grid.
            UiDropDownAndHover uiDropDown = Instantiate(dropDownAndHoverGameObject, gridLeftContainer.transform).GetComponent<UiDropDownAndHover>();
            uiDropDown.ClearOptions();

            for (int i = 0; i < enumValues.Length; i++)
            {
                T element = enumValues[i];

                // For a GameSettingMode value named Custom with code "GameMode_", the keys are
                // "GameMode_Custom" and "GameMode_Desc_Custom", and the label key is
                // "GameMode_Label".
                localizedOptions.Add(Localization.GetLocalizedString(_localizationCode + element.ToString()));
                localizedOptionsDesc.Add(Localization.GetLocalizedString(_localizationCode + "Desc_" + element.ToString()));
            }

            uiDropDown.AddOptions(localizedOptions, localizedOptionsDesc);
            uiDropDown.SetLabel(Localization.GetLocalizedString(_localizationCode + "Label"));

            return uiDropDown;
        }


        void SetBoolValues()
        {
            // bool vars and UI
            foreach (KeyValuePair<string, UiButtonBool> element in new Dictionary<string, UiButtonBool>(uiButtonsBool))
            {
                string variableName = element.Key;
                // GetField without binding flags finds only public fields, so a key with no
                // matching public field gives null and fails here.
                bool value = (bool)typeof(JsonableGameState).GetField(variableName).GetValue(jsonableGameStateActiv);

                UiButtonBool uiButtonBool = Instantiate(buttonBoolGameObject, gridRightContainer.transform).GetComponent<UiButtonBool>();

                uiButtonBool.SetState(value);
                uiButtonBool.SetButtonBoolLabel(Readable.GetGameSettingsLabel(variableName));
                uiButtonBool.SetTooltipText(Readable.GetGameSettingsInfos(variableName));
                // Every toggle, like every slider, reports into the same handler that marks the
                // settings as Custom.
                uiButtonBool.onChangeButtonBool += OnChangeBoolOrFloat;

                uiButtonsBool[variableName] = uiButtonBool;
            }
        }


        void SetFloatValues()
        {
            foreach (KeyValuePair<string, UiSliderFloat> element in new Dictionary<string, UiSliderFloat>(uiSlidersFloat))
            {
                string variableName = element.Key;
                double value = (double)typeof(JsonableGameState).GetField(variableName).GetValue(jsonableGameStateActiv);

                UiSliderFloat uiSliderFloat = Instantiate(sliderFloatGameObject, gridLeftContainer.transform).GetComponent<UiSliderFloat>();

                // Every modifier slider has the same range, from 0 to 2.
                uiSliderFloat.SetDataForSlider((float)value, 0f, 2f, Readable.GetGameSettingsLabel(variableName), Readable.GetGameSettingsInfos(variableName));
                uiSliderFloat.onChangeSliderFloat += OnChangeBoolOrFloat;

                uiSlidersFloat[variableName] = uiSliderFloat;
            }
        }


        void ApplyVariablesToJsonable()
        {
            // Drop downs
            // careful, keys have same as value as var name
            string gameModeField = "gameMode";
            // Casting the selected index straight to the enum requires the enum's values to run 0,
            // 1, 2 and so on in declaration order, the same order CreateDropDown lists them in.
            // The same holds for the two casts below.
            typeof(JsonableGameState).GetField(gameModeField).SetValue(jsonableGameStateActiv, (DataConfig.GameSettingMode)uiDropDowns[gameModeField].GetIndexOfSelectedItem());

            string gameStartLocationField = "gameStartLocation";
            typeof(JsonableGameState).GetField(gameStartLocationField).SetValue(jsonableGameStateActiv, (DataConfig.GameSettingStartLocation)uiDropDowns[gameStartLocationField].GetIndexOfSelectedItem());

            string gameDyingConsequencesField = "gameDyingConsequences";
            typeof(JsonableGameState).GetField(gameDyingConsequencesField).SetValue(jsonableGameStateActiv, (DataConfig.GameSettingDyingConsequences)uiDropDowns[gameDyingConsequencesField].GetIndexOfSelectedItem());

            // bools
            foreach (KeyValuePair<string, UiButtonBool> element in uiButtonsBool)
            {
                string variableName = element.Key;
                typeof(JsonableGameState).GetField(variableName).SetValue(jsonableGameStateActiv, element.Value.GetStatus());
            }

            // floats
            foreach (KeyValuePair<string, UiSliderFloat> element in uiSlidersFloat)
            {
                string variableName = element.Key;
                typeof(JsonableGameState).GetField(variableName).SetValue(jsonableGameStateActiv, element.Value.GetValue());
            }
        }


        void SetInteractibleStatus()
        {
            // Looks through this object's whole hierarchy rather than the dictionaries, so it
            // covers every control that GetComponentsInChildren finds under the form.
            List<UiButtonBool> uiButtonBools = new List<UiButtonBool>(gameObject.GetComponentsInChildren<UiButtonBool>());
            foreach (UiButtonBool uiButtonBool in uiButtonBools)
            {
                uiButtonBool.GetComponentInChildren<Button>().interactable = canEdit;
            }

            List<UiSliderFloat> uiSliderFloats = new List<UiSliderFloat>(gameObject.GetComponentsInChildren<UiSliderFloat>());
            foreach (UiSliderFloat uiSliderFloat in uiSliderFloats)
            {
                uiSliderFloat.GetComponentInChildren<Slider>().interactable = canEdit;
            }

            List<UiDropDownAndHover> uiDropDownAndHovers = new List<UiDropDownAndHover>(gameObject.GetComponentsInChildren<UiDropDownAndHover>());
            foreach (UiDropDownAndHover uiDropDownAndHover in uiDropDownAndHovers)
            {
                uiDropDownAndHover.GetComponentInChildren<TMP_Dropdown>().interactable = canEdit;
            }

            // When editing is off, the validate button is hidden as well, so the form can only be
            // viewed.
            buttonValidate.SetActive(canEdit);
        }


        public JsonableGameState GetJsonableGameState()
        {
            // Copies the current control values into the clone first, so the caller gets what is
            // on screen.
            ApplyVariablesToJsonable();

            return jsonableGameStateActiv;
        }


        public List<JsonableGameState> GetAllAvailableGameSettings()
        {
            // Returns the serialized list itself, so changes the caller makes to it affect this
            // component.
            return jsonableGameStatePresests;
        }


        void OnChangeGameMode(int indexOfSelection)
        {
            // careful !!! mode chosen ust be after custom
            if (indexOfSelection > jsonableGameStatePresests.Count - 1)
            {
                return;
            }

            // The whole form is rebuilt, and this destroys the drop-down that raised this event.
            CreateUiWithPreset(jsonableGameStatePresests[indexOfSelection]);

            SetWarningStatus(false);
        }


        public void OnHideGameSettingsUi()
        {
            gameObject.SetActive(false);
        }


        public void OnClickValidateSettings()
        {
            ApplyVariablesToJsonable();

            if (onValidateSettings != null)
            {
                // The edited clone is passed on, and the same object stays as the active state
                // here.
                onValidateSettings(jsonableGameStateActiv);
            }

            gameObject.SetActive(false);
        }


        /// <summary>
        /// Any manual change moves the mode drop-down to the Custom entry and shows the warning.
        /// </summary>
        void OnChangeDropDowns(int _index = 0)
        {
            // Selecting by the numeric value of Custom requires that value to equal Custom's
            // position in the drop-down.
            uiDropDowns["gameMode"].SelectOption((int)DataConfig.GameSettingMode.Custom);
            SetWarningStatus(true);
        }


        void OnChangeBoolOrFloat()
        {
            uiDropDowns["gameMode"].SelectOption((int)DataConfig.GameSettingMode.Custom);
            SetWarningStatus(true);
        }


        void SetWarningStatus(bool _show)
        {
            warningContainer.SetActive(_show);
            // The translation is refreshed on both show and hide.
            warningContainer.GetComponent<LocalizedText>().UpdateTranslation();
        }


        /// <summary>
        /// Only switching this toggle on has an effect: it sets the five specific unlock toggles to
        /// on. Switching it off leaves them as they are, and freeCraft and randomizeMineables are
        /// never changed here.
        /// </summary>
        void OnChangeUnlockEverything()
        {
            if (uiButtonsBool["unlockedEverything"].GetStatus())
            {
                uiButtonsBool["unlockedAutocrafter"].SetState(true);
                uiButtonsBool["unlockedDrones"].SetState(true);
                uiButtonsBool["unlockedSpaceTrading"].SetState(true);
                uiButtonsBool["unlockedOreExtrators"].SetState(true);
                uiButtonsBool["unlockedTeleporters"].SetState(true);
            }
        }
    }
}
