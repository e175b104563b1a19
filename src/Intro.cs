/*
 * Drives the title screen. On Awake it sets up the localization table, picks the saved language
 * and re-translates every active LocalizedText, and Start then opens the main menu. The Show
 * methods switch which panel containers are active, and the button handlers open external pages or
 * quit the application.
 */
using SpaceCraft;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SpaceCraft
{
    public class Intro : MonoBehaviour
    {
        public GameObject saveFilesContainer;
        public GameObject baseContainer;
        public GameObject loadingContainer;
        public GameObject optionsMenu;
        public GameObject prologueSubtitle;

        private void Awake()
        {
            // The available languages and the CSV name have to be set before SetLangage, because
            // the first load reads both and later calls reuse the table it built.
            Localization.SetAvailableLanguages(GameConfig.TranslatedLangages);
            Localization.SetCsvName("LocalizationSpaceCrafter");
            int languageIndex = GameOptionsUtility.GameOption.Get<GameOptionsUtility.GeneralOption>().language;
            // A stored index past the end of the identifier list falls back to 0; for example,
            // with 11 languages an index of 11 or more selects the first one.
            if (languageIndex > Localization.GetLangagesIdentifiers().Count - 1)
            {
                languageIndex = 0;
            }
            Localization.SetLangage(Localization.GetLangagesIdentifiers()[languageIndex]);
            // Texts whose Awake ran before the language was chosen are refreshed here; only active
            // objects are found.
            LocalizedText[] allLocalizedText = FindObjectsOfType<LocalizedText>();
            foreach (var item in allLocalizedText)
            {
                item.UpdateTranslation();
            }
        }
        void Start()
        {
            ShowMainMenu();
            prologueSubtitle.SetActive(GameConfig.IsPrologue);
        }

        public void ShowMainMenu()
        {
            saveFilesContainer.SetActive(false);
            baseContainer.SetActive(true);
            loadingContainer.SetActive(false);
            optionsMenu.SetActive(false);
        }
        public void ShowOptionsMenu()
        {
            saveFilesContainer.SetActive(false);
            baseContainer.SetActive(false);
            loadingContainer.SetActive(false);
            optionsMenu.SetActive(true);
        }

        public void ShowSaveFilesList()
        {
            saveFilesContainer.SetActive(true);
            baseContainer.SetActive(false);
            optionsMenu.SetActive(false);
        }

        public void OnClickUpdate()
        {
            Application.OpenURL("https://store.steampowered.com/news/app/1284190/view/3684556169315380060");
        }

        public void OnClickSteam()
        {
            Application.OpenURL("https://store.steampowered.com/developer/ExampleStudio");
        }

        public void OnClickTwitter()
        {
            Application.OpenURL("https://twitter.com/ExampleStudio");
        }

        public void OnClickYoutube()
        {
            Application.OpenURL("https://www.youtube.com/@ExampleStudio/videos");
        }

        public void OnQuit()
        {
            Application.Quit();
        }
    }
}
