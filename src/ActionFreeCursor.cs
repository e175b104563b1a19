/*
 * Unlocks the mouse cursor while the object is hovered and locks it again on hover out.
 */
namespace SpaceCraft
{
    public class ActionFreeCursor : Actionnable
    {

        public override void OnHover()
        {
            CursorStateManager.SetLockCursorStatus(false);
        }

        public override void OnHoverOut()
        {
            CursorStateManager.SetLockCursorStatus(true);
        }

    }
}
