/*
 * Registers each enabled Disabler with the DisablerManager, which periodically asks HasToBeDisable
 * and sets the object active or inactive from the answer. The base class never asks to be
 * disabled, while DisablerIfFarAway asks whenever the shared player controller is farther away
 * than its threshold.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class Disabler : MonoBehaviour
    {
        /// <summary>
        /// Static, so one call on any instance sets the controller for every Disabler.
        /// </summary>
        protected static PlayerMainController playerMainController;

        private void OnEnable()
        {
            Managers.GetManager<DisablerManager>().AddDisabler(this);
        }

        public void SetPlayerMainController(PlayerMainController _playerMainController)
        {
            playerMainController = _playerMainController;
        }

        public virtual bool HasToBeDisable()
        {
            return false;
        }

        private void OnDestroy()
        {
            if (Managers.GetManager<DisablerManager>() != null)
            {
                Managers.GetManager<DisablerManager>().RemoveDisabler(this);
            }
        }
    }

    public class DisablerIfFarAway : Disabler
    {
        public float disableIfPlayerIsFarerThan = 50;

        public override bool HasToBeDisable()
        {
            if (playerMainController == null)
            {
                return false;
            }
            return Vector3.Distance(playerMainController.gameObject.transform.position, gameObject.transform.position) > disableIfPlayerIsFarerThan; ;
        }
    }
}
