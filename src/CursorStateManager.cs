/*
 * Switches the Unity cursor between locked and free through one static setter.
 */
using UnityEngine;

namespace SpaceCraft
{
    public static class CursorStateManager
    {
        public static async void SetLockCursorStatus(bool isLocked)
        {
            Cursor.lockState = isLocked ? CursorLockMode.Locked : CursorLockMode.None;
        }
    }
}
