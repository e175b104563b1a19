/*
 * Pauses the game while a feedback form is open and returns to the pause menu once the form is
 * submitted.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class UiWindowFeedback : UiWindow
    {
        public List<GameObject> toHideOnScreenshot;
        
        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Feedback;
            return uiIdentifier;
        }

        public override void OnOpen()
        {
            // Scale 0 freezes time-based updates until OnClose sets the scale to 1, regardless of
            // what it was before opening.
            Time.timeScale = 0;
            GetComponentInChildren<TrelloForm>().ShowForm(true, FeedbackValidated, toHideOnScreenshot);
            base.OnOpen();
        }

        public override void OnClose()
        {
            Time.timeScale = 1;
            base.OnClose();
        }

        private void FeedbackValidated()
        {
            Managers.GetManager<WindowsHandler>().OpenAndReturnUi(DataConfig.UiType.Pause);
        }
    }
}
