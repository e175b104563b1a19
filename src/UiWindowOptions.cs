using UnityEngine;

namespace SpaceCraft
{
    public class UiWindowOptions : UiWindow
    {
        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Options;
            return uiIdentifier;
        }
        public override void OnOpen()
        {
            // Pauses gameplay while the options are open; closing resumes at normal speed.
            Time.timeScale = 0;

            base.OnOpen();
        }

        public override void OnClose()
        {
            // Time scale goes back to 1, not to any earlier value.
            Time.timeScale = 1;

            base.OnClose();
        }

        public void OnQuit()
        {
            Application.Quit();
        }

        public void OnApplySettings()
        {
            GameOptionsUtility.GameOptions.Apply();
            // Close me, we come from Pause menu
            Managers.GetManager<WindowsHandler>().ToggleUi(DataConfig.UiType.Pause);
        }
    }
}
