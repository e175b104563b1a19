/*
 * Runs the save-selection screen. It lists every .json save in the persistent data folder as a
 * SaveFileDisplayer row, switches between the list and the new-game panel, and starts the main
 * scene for a chosen save. Each row is filled from SavedDataHandler, which must first be pointed
 * at a file with GetSavedDataInfos before its getters are read. RefreshList rebuilds all rows and
 * runs at start-up, on returning from the new-game panel and after a save is deleted.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GameOptionsUtility;
using UnityEngine.SceneManagement;

namespace SpaceCraft
{
    public class SaveFilesSelector : MonoBehaviour
    {
        public GameObject filesListContainer;
        public GameObject newGameContainer;
        public List<GameObject> toShowOnLoading;
        public GameObject prefabSaveDisplayer;
        public GameObject displayersContainer;

        List<GameObject> objectsInList = new List<GameObject>();
        public void Start()
        {
            filesListContainer.SetActive(true);
            newGameContainer.SetActive(false);
            ShowLoading(false);

            RefreshList();
        }

        public void RefreshList()
        {
            string[] saveFileList = Directory.GetFiles(Application.persistentDataPath, "*.json");
            // The old rows are destroyed and forgotten before the new ones are built, so rows for
            // deleted saves disappear.
            foreach (GameObject goToDestroy in objectsInList)
            {
                Destroy(goToDestroy.gameObject);
            }
            objectsInList.Clear();
            foreach (string file in saveFileList)
            {
                string saveFileName = GetNameOfSave(file);

                // The save that carries the hidden identifier is never shown.
                if (saveFileName == GameConfig.saveHiddenIdentifier)
                {
                    continue;
                }

                GameObject displayer = AddSaveToList(saveFileName);

                objectsInList.Add(displayer);
            }
            filesListContainer.GetComponentInChildren<UnityEngine.UI.ScrollRect>().normalizedPosition = new Vector2(500, 500);
        }

        public void OpenNewFile()
        {
            filesListContainer.SetActive(false);
            newGameContainer.SetActive(true);
        }

        public void AbortCreateNewFile()
        {
            ReturnToList();
        }

        public void ReturnToList()
        {
            filesListContainer.SetActive(true);
            newGameContainer.SetActive(false);
            RefreshList();
        }

        /// <summary>
        /// Strips the folder and the .json extension. It needs the path to start with
        /// persistentDataPath and then the system's directory separator.
        /// </summary>
        public string GetNameOfSave(string _file)
        {
            // For the path <data>/Save-1.json, splitting on the data path leaves /Save-1.json,
            // splitting on .json leaves /Save-1, and splitting on the separator gives an empty
            // first part, so index 1 is Save-1. A name that contains .json earlier is cut at that
            // point.
            string saveFileName = _file.Split(new[] { Application.persistentDataPath }, System.StringSplitOptions.None)[1];
            saveFileName = saveFileName.Split(new[] { ".json" }, System.StringSplitOptions.None)[0];
            if (Path.DirectorySeparatorChar == '/')
            {
                saveFileName = saveFileName.Split('/')[1];
            }
            else
            {
                saveFileName = saveFileName.Split('\\')[1];
            }
            return saveFileName;
        }

        public void DestroySave(string _fileName)
        {
            JSONExport.DeleteSaveFile(_fileName);
            RefreshList();
        }

        public void SelectedSaveFile(string _fileName)
        {
            // The name is handed over before LoadScene, which finishes loading on a later frame,
            // so deactivating this object and showing the loading objects still take effect right
            // away.
            Managers.GetManager<SavedDataHandler>().SetSaveFileName(_fileName);
            SceneManager.LoadScene(GameConfig.mainSceneName);
            gameObject.SetActive(false);
            ShowLoading(true);
        }

        void ShowLoading(bool _show)
        {
            foreach (GameObject go in toShowOnLoading)
            {
                go.SetActive(_show);
            }
        }

        GameObject AddSaveToList(string _fileName)
        {
            GameObject theObject = Instantiate(prefabSaveDisplayer);
            SavedDataHandler savedDataHandler = Managers.GetManager<SavedDataHandler>();
            // Loads this file's summary into the handler; the getters below read from that
            // summary, so this call must come first.
            savedDataHandler.GetSavedDataInfos(_fileName);

            bool isCorrupted = savedDataHandler.GetSavedDataInfosCorrupted();

            WorldUnit terraformUnit = savedDataHandler.GetSavedDataTerraformUnit();

            string gameMode = Readable.GetModeLabel(savedDataHandler.GetSavedDataInfosMode());
            theObject.GetComponent<SaveFileDisplayer>().SetData(_fileName, terraformUnit, this, isCorrupted, gameMode);
            theObject.transform.SetParent(displayersContainer.transform);
            // Each row is moved to the top, so the file enumerated last is listed first. The scale
            // is reset because SetParent keeps the world scale by default.
            theObject.transform.SetSiblingIndex(0);
            theObject.transform.localScale = new Vector3(1, 1, 1);

            return theObject;
        }

        public void ShowSettingsForFile(string _fileName)
        {
            SavedDataHandler savedDataHandler = Managers.GetManager<SavedDataHandler>();
            savedDataHandler.GetSavedDataInfos(_fileName);

            // Searching with inactive objects included finds the settings panel even while it is
            // hidden.
            GameSettingsUi gameSettingsUi = FindAnyObjectByType<GameSettingsUi>(FindObjectsInactive.Include);

            if (gameSettingsUi != null)
            {
                gameSettingsUi.SetPresets(savedDataHandler.GetSavedDataJsonableGameState());
                gameSettingsUi.ShowGameSettingsUi(false, _fileName);
            }
        }
    }
}
