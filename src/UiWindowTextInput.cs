/*
 * Edits the text of one world object through an input field and writes each change straight back
 * to the object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SpaceCraft
{
    public class UiWindowTextInput : UiWindow
    {

        public TMP_InputField inputField;
        WorldObjectText worldObjectText;
        public override DataConfig.UiType GetUiIdentifier()
        {
			// This is set together with the identifier, so the window opens without the menu
			// post-process layer.
			shouldDisplayPostProcessLayer = false;

            uiIdentifier = DataConfig.UiType.TextInput;
            return uiIdentifier;
        }

        public override void OnOpen()
        {

            base.OnOpen();
        }

        public void SetTextWorldObject(WorldObjectText _worldObjectText)
        {
            inputField.ActivateInputField();
            // SetTextWorldObject must run before any OnChangeText call, because that call writes
            // into the stored object.
            worldObjectText = _worldObjectText;
            inputField.text = worldObjectText.GetText();
        }

        public void OnChangeText()
        {

            worldObjectText.SetText(inputField.text);
        }

        public override void OnClose()
        {
            base.OnClose();
        }


    }
}
