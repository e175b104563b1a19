/*
 * Runs the pause menu. It stops game time while open and gives gamepad focus to the first button.
 * It also offers save, options, feedback, opening a store page and quitting to the Intro scene.
 * The save label is reset to its localized text on each open, because OnSave replaces it with a
 * saved message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiWindowPause : UiWindow
    {
        public TextMeshProUGUI saveText;

        private string originalSaveText;

        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Pause;
            return uiIdentifier;
        }
        public override void OnOpen()
        {
            // The label text is captured only the first time it is still set.
            if(originalSaveText == null || originalSaveText == "")
            {
                originalSaveText = saveText.text;
            }
            // Restores the label from its LocalizedText id, undoing the saved message left by an
            // earlier OnSave.
            saveText.text = Localization.GetLocalizedString(saveText.gameObject.GetComponent<LocalizedText>().textId);
            Time.timeScale = 0;
            // The first Button found among the children gets gamepad focus.
            Managers.GetManager<WindowsGamepadHandler>().SelectForController(GetComponentInChildren<Button>().gameObject, false);

            base.OnOpen();
        }

        public override void OnClose()
        {
            Time.timeScale = 1;

            base.OnClose();
        }

        public void OnQuit()
        {
            // Time scale is global and lasts across scene loads, so it is set back to 1 before
            // loading Intro.
            Time.timeScale = 1;

            SceneManager.LoadScene("Intro");
        }

        public void OnFeedback()
        {
            Managers.GetManager<WindowsHandler>().OpenAndReturnUi(DataConfig.UiType.Feedback);
        }

        public void OnOptions()
        {
            Managers.GetManager<WindowsHandler>().OpenAndReturnUi(DataConfig.UiType.Options);
        }

        public void OnWhishlist()
        {
            // Opens the store page URL held in GameConfig with the system's default handler.
            UnityEngine.Application.OpenURL(GameConfig.SteamStorePageUrl);
        }
        
        public void OnSave()
        {
            // The label switches to the saved message before the save itself runs.
            saveText.text = Localization.GetLocalizedString("UI_SAVED_OK");
            Managers.GetManager<SavedDataHandler>().SaveWorldData();
        }

        // Close everything, all windows, whatever we're on
        public void OnBackToGame()
        {
            CloseAll();
        }
    }
}
