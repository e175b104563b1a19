/*
 * A trigger volume that opens up to two doors when the active player's collider enters it and
 * closes them when that collider leaves. Start caches the player's collider in a static field
 * shared by every handler, so only the first handler to start looks it up. Unassigned door slots
 * are skipped.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class DoorsHandler : MonoBehaviour
    {
        public Door door1;
        public Door door2;
        static Collider playerCollider;

        private void Start()
        {
            if (playerCollider == null)
            {
                playerCollider = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject.GetComponent<Collider>();
            }
            
        }

        private void OnTriggerEnter(Collider other)
        {
            // Any other collider, such as objects or creatures, leaves the doors as they are.
            if (other != playerCollider)
            {
                return;
            }
            if (door1 != null)
                door1.OpenDoor();
            if (door2 != null)
                door2.OpenDoor();
        }

        private void OnTriggerExit(Collider other)
        {
            if (other != playerCollider)
            {
                return;
            }
            if (door1 != null)
                door1.CloseDoor();
            if (door2 != null)
                door2.CloseDoor();
        }
    }
}
