/*
 * Keeps one static flag, false until set, that records whether a controller is in use; every
 * caller reads and writes the same value.
 */
using UnityEngine;

namespace SpaceCraft
{
    public static class GamepadConfigHandler
    {
        static bool isUsingController = false;

        public static void SetIsUsingController(bool _isUsingController)
        {
            isUsingController = _isUsingController;
        }


        public static bool GetIsUsingController()
        {
            return isUsingController;
        }
    }
}
