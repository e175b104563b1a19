/*
 * Decides whether the player may move and act. Each frame it combines open UI windows, a toggle,
 * dying and a one-second hold after planet loading. When the result changes, it locks or unlocks
 * the cursor. Other components poll GetCanMove.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerCanAct : MonoBehaviour
    {
        private PlayerMovable playerMovable;
        private PlayerLookable playerLookable;
        private PlayerActionController playerActionController;
        /// <summary>
        /// Starts blocked. While this matches the computed state, Update does nothing, so the
        /// cursor keeps the lock set in Start.
        /// </summary>
        private bool hasToBeBlocked = true, devBlockView, isDying;
        private WindowsHandler windowsHandler;
        private float timeCantMoveAfterStart = 1f;
        private bool canMoveAfterStart;

        private void Start()
        {
            playerLookable = GetComponent<PlayerLookable>();
            playerMovable = GetComponent<PlayerMovable>();
            playerActionController = GetComponent<PlayerActionController>();
            CursorStateManager.SetLockCursorStatus(true);
            windowsHandler = Managers.GetManager<WindowsHandler>();
        }

        public void LiberateAfterPlanetLoading()
        {
            // Movement is freed one second later, or at once in the editor.
            Invoke("LiberateAfterStart", timeCantMoveAfterStart);
            if (Application.isEditor) canMoveAfterStart = true;
        }

        private void LiberateAfterStart()
        {
            canMoveAfterStart = true;
        }

        private void Update()
        {
            bool shouldHaveBlockView = false;
            if (windowsHandler != null) shouldHaveBlockView = windowsHandler.GetHasUiOpen();

            if (devBlockView) shouldHaveBlockView = true;
            else if (isDying) shouldHaveBlockView = true;
            else if (!canMoveAfterStart) shouldHaveBlockView = true;

            // Acts only on changes, so the cursor state is not set again every frame.
            if (hasToBeBlocked != shouldHaveBlockView)
            {
                hasToBeBlocked = shouldHaveBlockView;
                BlockCharacter(hasToBeBlocked);
            }
        }

        public bool GetCanMove()
        {
            return !hasToBeBlocked;
        }

        private void BlockCharacter(bool isBlocked)
        {
            // A blocked character gets an unlocked cursor for the UI; a free character gets a
            // locked one.
            CursorStateManager.SetLockCursorStatus(!isBlocked);
        }

        public void SetIsDying(bool _isDying)
        {
            isDying = _isDying;
        }

        public void SetDevBlockView()
        {
            devBlockView = !devBlockView;
        }
    }
}
