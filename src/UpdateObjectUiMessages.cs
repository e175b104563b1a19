using UnityEngine;

namespace SpaceCraft
{
    public class UpdateObjectUiMessages : MonoBehaviour
    {
        public GameObject newUiWindowMessage;

        private void Start()
        {
            // I prefer to wait a bit to destroy the other object that might be called from another Awake function
            Invoke("AfterPause", 3);
        }
        private void AfterPause()
        {
            var windowHandler = Managers.GetManager<WindowsHandler>();

            // look for the existing message window (old) to handle it through the window handler     
            UiWindowMessages uiWindowMessages = FindObjectOfType<UiWindowMessages>(true);

            // Prepare to replace the object and get the new ref for messages ui handling
            GameObject newUiObject = Instantiate(newUiWindowMessage, uiWindowMessages.transform.parent);
            // The new window starts inactive, so it stays hidden until the handler opens it.
            newUiObject.SetActive(false);
            UiWindowMessages newUiWindowMessageScript = newUiObject.GetComponent<UiWindowMessages>();
            // destroy the old one that's in the window handler
            Destroy(uiWindowMessages.gameObject);

            // From here on, the handler refers to the new window for the Messages type.
            windowHandler.ReplaceUiWindow(DataConfig.UiType.Messages, newUiWindowMessageScript);
        }
    }
}
