/*
 * Static holder for CriticalError, which takes a message, an optional GameObject and a stop-play
 * flag.
 */
using UnityEngine;


namespace SpaceCraft
{
    public static class ErrorsHandler
    {
        public static void CriticalError(string errorLog, GameObject gameObject = null, bool _stopPlayMode = true)
        {
        }
    }
}
