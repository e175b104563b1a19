/*
 * Unloads its Sector when the active player's collider leaves this trigger, and draws the trigger
 * box in red when it is selected in the editor.
 */
using UnityEngine;

namespace SpaceCraft
{
    [RequireComponent(typeof(BoxCollider))]
    public class SectorExit : MonoBehaviour
    {
        public Sector sector;
        public new Collider collider;
        /// <summary>
        /// Static, so it is fetched once and shared by every SectorExit; a later Start fetches it
        /// again once the cached collider is destroyed.
        /// </summary>
        static Collider playerCollider;

        void Start()
        {
            if (!playerCollider)
            {
                playerCollider = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject.GetComponent<Collider>();
            }
            gameObject.layer = LayerMask.NameToLayer(GameConfig.layerSectorName);
        }


        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(collider.bounds.center, collider.bounds.size);
        }


        void OnTriggerExit(Collider other)
        {
            // Matched by reference, so only the player's own collider counts.
            if (playerCollider == other)
            {
                sector.UnloadSector();
            }
        }


    }
}
