/*
 * Opens the persistent data folder, where the save files are listed from, through
 * Application.OpenURL.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class IntroPressKeys : MonoBehaviour
    {
        void OnPressF1()
        {
            Application.OpenURL(Application.persistentDataPath);
        }
    }
}
