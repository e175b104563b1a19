/*
 * Opens the teleporter window for the assigned interactive teleporter, but only when a
 * WorldObjectAssociated exists in this object's parents. Hovering shows a use prompt.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class ActionUseTeleporter : Actionnable
    {
        public ActionnableInteractive actionnableInteractive;

        public override void OnAction()
        {
            if (GetComponentInParent<WorldObjectAssociated>() == null)
            {
                return;
            }
            UiWindowTeleporter uiWindowTeleporter = (UiWindowTeleporter)Managers.GetManager<WindowsHandler>().OpenAndReturnUi(DataConfig.UiType.Teleporter);
            // The window receives the inspector-assigned actionnableInteractive, not anything
            // found in the parent hierarchy.
            uiWindowTeleporter.SetTeleporter(actionnableInteractive);

        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText("Teleporter_use", 0f, "");
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode("Teleporter_use");
            base.OnHoverOut();
        }
        private void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode("Teleporter_use");
        }
    }
}
