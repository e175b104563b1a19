/*
 * Each frame slides the door's local position toward its closed spot, or that spot plus
 * openOffset, at speed units per second. OpenDoor and CloseDoor only change the target and play
 * the sound.
 */
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// A door that slides by its opening offset when DoorsHandler opens it, and back when it closes it.
    /// </summary>
    public class Door : MonoBehaviour
    {
        public Vector3 openOffset = new Vector3(0f, 3f, 0f);
        public float speed = 4f;
        public AudioSource doorSound;

        private Vector3 closedPosition;
        private bool isOpen;

        private void Awake()
        {
            // Captured once in Awake, so the closed spot is wherever the door sits in its parent
            // when loaded.
            closedPosition = transform.localPosition;
        }

        private void Update()
        {
            Vector3 target = isOpen ? closedPosition + openOffset : closedPosition;
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, speed * Time.deltaTime);
        }

        public void OpenDoor()
        {
            SetOpen(true);
        }

        public void CloseDoor()
        {
            SetOpen(false);
        }

        private void SetOpen(bool _open)
        {
            // Repeated calls in the same state return here, so the sound does not replay.
            if (isOpen == _open) { return; }
            isOpen = _open;
            if (doorSound != null)
            {
                doorSound.Play();
            }
        }
    }
}
