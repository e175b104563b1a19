/*
 * Tints a drone with a shared collision material while its trigger collider overlaps anything, and
 * restores the original materials when the last overlap ends. Colliders stay enabled only for
 * drones near the player, up to a cap per pass. The caller walks the drones and calls
 * HandleStatutsBasedOnDistanceWithPlayer on each one, flagging the first so the static counter
 * restarts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SpaceCraft
{
    public class DroneColliding : MonoBehaviour
    {
        private List<Collider> collidersEntered;
        private ReplaceAllMaterials replaceMaterialComponent;
        private static Material collidingMaterial;
        private Collider droneCollider;
        /// <summary>
        /// Both this distance and the cap below are lowered in Awake according to the performance
        /// level.
        /// </summary>
        private float minDistanceToEnable = 100;
        // Performances: max number of drones that will have a collider enable when close to player
        private int maxDronesCloseToPlayerWithCollider = 25;
        /// <summary>
        /// Static, and reassigned by each drone's Awake to the player active at that moment.
        /// </summary>
        private static GameObject playerGameObject;
        // Performances var to avoid checking distance from player for every drones
        private static int dronesCloseToPlayer;

        void Awake()
        {
            collidersEntered = new List<Collider>();
            replaceMaterialComponent = gameObject.AddComponent<ReplaceAllMaterials>();
            collidingMaterial = Managers.GetManager<VisualsResourcesHandler>().GetDroneOnCollisionMaterial();
            droneCollider = GetComponent<Collider>();
            playerGameObject = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject;

            // Performances
            minDistanceToEnable = Performances.ReduceFloatAccordingToLevel(minDistanceToEnable, Performances.LowFPSLevel.medium);
            maxDronesCloseToPlayerWithCollider = Performances.ReduceIntAccordingToLevel(maxDronesCloseToPlayerWithCollider, Performances.LowFPSLevel.medium);
        }

        private void OnTriggerEnter(Collider other)
        {
            // Each collider is stored once, so a single exit removes it.
            if (!collidersEntered.Contains(other)) {
                collidersEntered.Add(other);
            }

            if (!replaceMaterialComponent.GetMaterialsAreReplaced()) {
                replaceMaterialComponent.SetMaterialOnAllChildren(collidingMaterial);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            collidersEntered.Remove(other);

            // Removing a collider that was never entered changes nothing, and the tint stays while
            // others overlap.
            if (collidersEntered.Count == 0 && replaceMaterialComponent.GetMaterialsAreReplaced()) {
                replaceMaterialComponent.ResetMaterialsToOriginal();
            }
        }

        // Performances: enable / disable colliders based on distance with player
        public void HandleStatutsBasedOnDistanceWithPlayer(int _droneNumber, bool _isFirstDroneOfList)
        {
            // Reset number drones close to player
            if (_isFirstDroneOfList) {
                dronesCloseToPlayer = 0;
            }

            bool _isEnabled = false;

            // If less than x drones with collider enabled
            if (dronesCloseToPlayer < maxDronesCloseToPlayerWithCollider) {

                // if close to player
                if (Vector3.Distance(transform.position, playerGameObject.transform.position) < minDistanceToEnable) {
                    _isEnabled = true;
                    dronesCloseToPlayer++;
                }
                else {
                    _isEnabled = false;
                }
            }

            SetNewStatus(_isEnabled);
        }

        private void SetNewStatus(bool _isEnabled)
        {
            if (!_isEnabled) {
                // Don't forget to clear list to reset drone color
                collidersEntered.Clear();
                if (replaceMaterialComponent.GetMaterialsAreReplaced()) {
                    replaceMaterialComponent.ResetMaterialsToOriginal();
                }
            }
            // Disabling also clears the overlaps above, so a re-enabled drone starts untinted.
            droneCollider.enabled = _isEnabled;
        }
    }

}
