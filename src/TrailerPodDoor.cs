/*
 * Sets the player's move speed at start. The first time the player's position enters the trigger
 * bounds, it plays the door sounds and particles and then swings the door open with increasing
 * speed until its x angle falls to 200 degrees or below.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SpaceCraft
{
    public class TrailerPodDoor : MonoBehaviour
    {
        public float playerMoveSpeed;
        public float openSpeed;
        public float acceleration;
        public float maxAcceleration;
        public GameObject doorObject;
        public AudioSource audioDoor;
        public AudioSource audioDoor2;
        public List<ParticleSystem> particles;
        public Collider triggerOpenCollider;
        private bool shoudlOpen = false;
        float currentAcceleration;
        GameObject playerGameObject;
        bool hasTriggered;

        void Start()
        {
            doorObject.transform.rotation = new Quaternion(0, 0, 0, 0);
            currentAcceleration = acceleration;
            playerGameObject = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject;
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerMovable().SetMoveSpeed(playerMoveSpeed);
        }

        void Update()
        {
            Vector3 playerPosition = playerGameObject.transform.position;
            if (!hasTriggered)
            {
                if (triggerOpenCollider.bounds.Contains(playerPosition))
                {
                    OnOpening();
                    hasTriggered = true;
                }
            }
            // Rotation continues while the x Euler angle is above 200; each frame turns the door
            // by openSpeed times the current acceleration, with no frame-time scaling.
            if (hasTriggered && doorObject.transform.eulerAngles.x > 200)
            {
                if (currentAcceleration < maxAcceleration)
                {
                    // Grows by acceleration per second until reaching maxAcceleration; it can
                    // overshoot by one frame's step.
                    currentAcceleration += acceleration * Time.deltaTime;
                }
                doorObject.transform.Rotate(openSpeed * currentAcceleration * -1, 0, 0);
            }
        }

        void OnOpening()
        {
            audioDoor.Play();
            audioDoor2.Play();
            foreach (ParticleSystem particuleSystem in particles)
            {
                particuleSystem.Play();
            }
        }
    }
}
