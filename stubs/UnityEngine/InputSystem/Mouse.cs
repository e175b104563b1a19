// Stand-in for UnityEngine.InputSystem.Mouse (Unity's engine is not available here): the current mouse, which keeps
// the position the cursor was warped to.
namespace UnityEngine.InputSystem
{
    /// <summary>The mouse; there is always a current one. WarpCursorPosition keeps the position, which the host can read.</summary>
    public class Mouse
    {
        private static readonly Mouse currentMouse = new Mouse();
        private Vector2 cursorPosition = Vector2.zero;

        public static Mouse current
        {
            get { return currentMouse; }
        }

        /// <summary>Moves the cursor to a screen position (pixels).</summary>
        public void WarpCursorPosition(Vector2 _position)
        {
            cursorPosition = _position;
        }

    }
}
