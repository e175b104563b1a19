/*
 * Opens the text input window for the linked WorldObjectText so the player can edit its text. The
 * hover prompt is keyed by hoverId.
 */
using UnityEngine;


namespace SpaceCraft
{
    public class ActionTextWorldObject : Actionnable
    {
        public WorldObjectText worldObjectText;
        /// <summary>
        /// The same key is shown on hover and cleared on hover-out and on destroy.
        /// </summary>
        private string hoverId = "UI_change_text";

        public override void OnAction()
        {
            // No window opens when no WorldObjectText is assigned.
            if (worldObjectText == null)
            {
                return;
            }
            UiWindowTextInput uiWindowTextInput = (UiWindowTextInput)Managers.GetManager<WindowsHandler>().OpenAndReturnUi(DataConfig.UiType.TextInput);
            uiWindowTextInput.SetTextWorldObject(worldObjectText);
        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText(hoverId, 0f, "");
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode(hoverId);
            base.OnHoverOut();
        }
        private void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode(hoverId);
        }
    }
}
