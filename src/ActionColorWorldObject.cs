/*
 * Makes a world object's color editable: acting on it opens the color picker window and hands it
 * the assigned WorldObjectColor to edit, while hovering shows and clears the "UI_change_color"
 * cursor prompt.
 */
namespace SpaceCraft
{
    public class ActionColorWorldObject : Actionnable
    {
        public WorldObjectColor worldObjectColor;

        public override void OnAction()
        {
            // With no color component assigned, acting does nothing and no window opens.
            if (worldObjectColor == null)
            {
                return;
            }

            UiWindowColorPicker colorPicker = (UiWindowColorPicker)Managers.GetManager<WindowsHandler>().OpenAndReturnUi(DataConfig.UiType.ColorPicker);
            colorPicker.SetColorWorldObject(worldObjectColor);
        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText("UI_change_color", 0f, "");
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode("UI_change_color");
            base.OnHoverOut();
        }

        /// <summary>
        /// Clears the prompt if the object goes away while hovered, so the prompt does not outlive
        /// it.
        /// </summary>
        private void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode("UI_change_color");
        }
    }
}
