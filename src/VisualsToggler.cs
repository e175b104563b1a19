/*
 * Shows or hides a list of UI objects, a list of hand objects and a world-UI camera object. Each
 * toggle reads the state of a single object and sets the whole group to the opposite state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    // the purpose of this : show / hide uis and tools objects
    public class VisualsToggler : MonoBehaviour
    {
        public List<GameObject> uisToHide;
        public List<GameObject> handObjectsToHide;
        public GameObject cameraWorldUi;

        public void ToggleUi()
        {
            // The first entry alone decides the new state, so a group with mixed states becomes
            // uniform. An empty list throws here.
            SetUi(!uisToHide[0].activeSelf);
        }
        public void ToggleHand()
        {
            SetHand(!handObjectsToHide[0].activeSelf);
        }
        public void ToggleWorldUiCamera()
        {
            SetCamera(!cameraWorldUi.activeSelf);
        }

        public void SetUi(bool _show)
        {
            foreach (GameObject ui in uisToHide)
            {
                // Null entries, including destroyed objects, are skipped so the rest of the list
                // is still updated.
                if (ui != null)
                    ui.SetActive(_show);
            }
        }
        public void SetHand(bool _show)
        {
            foreach (GameObject ui in handObjectsToHide)
            {
                if (ui != null)
                    ui.SetActive(_show);
            }
        }
        public void SetCamera(bool _enable)
        {
            cameraWorldUi.SetActive(_enable);
        }

    }
}
