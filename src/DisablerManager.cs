/*
 * Keeps a list of registered Disablers and, every 2.3 seconds after Start, sets each one's
 * GameObject active unless it asks to be disabled. Distance-based disablers are skipped on a check
 * where the player has not moved since the previous one, so their active state is left as it was.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace SpaceCraft
{
    public class DisablerManager : MonoBehaviour
    {
        private List<Disabler> allDisablers = new List<Disabler>();
        private PlayerMainController playerMainController;
        private float checkEvery = 2.3f;
        private Vector3 lastKnowPlayerPosition;


        private void Start()
        {
            playerMainController = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            StartCoroutine(CheckAllDisablersCoroutine(checkEvery));
        }

        private IEnumerator CheckAllDisablersCoroutine(float timeRepeat)
        {
            while (true)
            {
                yield return new WaitForSeconds(timeRepeat);
                CheckAllDisablers();
            }
        }

        private void CheckAllDisablers()
        {
            // Compared with the position recorded at the end of the previous check; on the first
            // check the stored value is still Vector3.zero.
            bool playerHasntMoved = playerMainController.gameObject.transform.position == lastKnowPlayerPosition;
            if (allDisablers.Count > 0)
            {
                // The controller field is static on Disabler, so setting it through the first
                // entry sets it for every disabler.
                allDisablers[0].SetPlayerMainController(playerMainController);
            }
            foreach (Disabler disabler in allDisablers)
            {
                if (disabler is DisablerIfFarAway && playerHasntMoved == true)
                {
                    continue;
                }
                disabler.gameObject.SetActive(!disabler.HasToBeDisable());
            }
            lastKnowPlayerPosition = playerMainController.gameObject.transform.position;
        }

        public void AddDisabler(Disabler _disabler)
        {
            if (allDisablers.Contains(_disabler) == false)
            {
                allDisablers.Add(_disabler);
            }
        }

        public void RemoveDisabler(Disabler _disabler)
        {
            allDisablers.Remove(_disabler);
        }

        /// <summary>
        /// Fetches the controller if Start has not yet done so, then runs a check at once instead
        /// of waiting for the next timed one.
        /// </summary>
        public void ForceCheckAllDisablers()
        {
            if (playerMainController == null)
            {
                playerMainController = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            }
            CheckAllDisablers();
        }
    }
}
