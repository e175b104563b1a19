/*
 * One row in the save list. SaveFilesSelector instantiates it and calls SetData, and the row then
 * calls back into that selector to load its save, delete it or show its settings. Hovering the row
 * recolors the intro planet with the save's terraformation value, and deleting takes two clicks
 * through a confirmation container.
 */
using GameOptionsUtility;
using SpaceCraft;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SpaceCraft
{
    public class SaveFileDisplayer : MonoBehaviour
    {
        public TextMeshProUGUI nameText;
        public TextMeshProUGUI informationsText;
        public TextMeshProUGUI gameModeText;
        public GameObject defaultContainer;
        public GameObject confirmDeleteContainer;
        public GameObject deleteIcon;
        SaveFilesSelector saveFilesSelector;
        string saveFileName;
        bool isCorrupted = false;
        WorldUnit terraformationUnit;
        /// <summary>
        /// SetData is called right after instantiation, before Start runs, so Start only resets the
        /// containers and registers the hover behaviours; the texts set by SetData are kept.
        /// </summary>
        public void Start()
        {
            ShowOriginalContent();
            
            EventsHelpers.AddTriggerEvent(gameObject, EventTriggerType.PointerEnter, OnHovered, null, null, 0);
            gameObject.AddComponent<EventHoverIncrease>().SetHoverGroupEvent(new Vector3(0.02f, 0.02f, 0.02f));
        }

        public void SetData(string _name, WorldUnit _terraformationUnit, SaveFilesSelector _saveFilesSelector, bool _isCorrupted, string _gameMode)
        {
            terraformationUnit = _terraformationUnit;
            saveFileName = _name;
            nameText.text = _name;
            // With no terraformation unit, the information text keeps whatever the prefab shows,
            // and hovering the row changes nothing.
            if (_terraformationUnit != null)
            {
                informationsText.text = _terraformationUnit.GetValueString();
            }
            gameModeText.text = _gameMode;
            saveFilesSelector = _saveFilesSelector;
            isCorrupted = _isCorrupted;
            // Corruption overrides the information text, and SelectSaveFile then opens a help page
            // instead of loading the save.
            if (isCorrupted)
            {
                informationsText.text = Localization.GetLocalizedString("Menu_Save_Error");
            }
        }

        public void SelectSaveFile()
        {
            if (isCorrupted)
            {
                Application.OpenURL(GameConfig.CorruptedFileUrl);
            }
            else
            {
                saveFilesSelector.SelectedSaveFile(saveFileName);
            }
        }

        public void TryToDeleteSaveFile()
        {
            defaultContainer.gameObject.SetActive(false);
            confirmDeleteContainer.SetActive(true);
            deleteIcon.SetActive(false);
        }
        public void CancelDelete()
        {
            ShowOriginalContent();
        }
        public void ConfirmDelete()
        {
            // DestroySave refreshes the list, which destroys this row, so the view is reset first.
            ShowOriginalContent();
            saveFilesSelector.DestroySave(saveFileName);
        }
        void ShowOriginalContent()
        {
            defaultContainer.SetActive(true);
            confirmDeleteContainer.SetActive(false);
            deleteIcon.SetActive(true);
        }

        public void OnClickSettings()
        {
            saveFilesSelector.ShowSettingsForFile(saveFileName);
        }

        void OnHovered(EventTriggerCallbackData eventTriggerCallbackData)
        {
            IntroChangePlanet introChangePlanet = FindObjectOfType<IntroChangePlanet>();
            if (introChangePlanet != null && terraformationUnit != null)
            {
                introChangePlanet.SetColors(terraformationUnit.GetValue());
            }
        }
    }
}
