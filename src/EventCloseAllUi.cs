/*
 * Asks the windows handler to close all windows, through one parameterless public method.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class EventCloseAllUi : MonoBehaviour
    {
        public void CloseAllUi()
        {
            Managers.GetManager<WindowsHandler>().CloseAllWindows();
        }
    }
}
