/*
 * Flies the rocket each frame toward the position targetObject had when landing started, slowing
 * as it nears. On arrival it snaps to the target, tells the trade platform it has landed, and
 * stops the effects. Update runs only while the component is enabled: StartLanding enables it and
 * SetToTarget disables it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class MachineRocketLand : MonoBehaviour
    {
        public List<ParticleSystem> particlesIgnite;
        public List<AudioSource> audioIgnite;
        public GameObject targetObject;
        public float speed;
        private Vector3 target;
        private MachineTradePlatform machineTradePlatform;
        private float distanceToDecelerate = 25f;
        private float rotationSpeed = 1f;
        

        public void StartLanding(MachineTradePlatform _machineTradePlatform)
        {
            enabled = true;
            foreach (ParticleSystem particle in particlesIgnite)
            {
                particle.Play();
            }
            foreach (AudioSource audio in audioIgnite)
            {
                audio.Play();
            }
            target = targetObject.transform.position;
            machineTradePlatform = _machineTradePlatform;
        }

        void Update()
        {
            UpdatePosition();
        }

        void UpdatePosition()
        {
            float distance = Vector3.Distance(transform.position, target);
            // t is 1 at distanceToDecelerate or beyond and falls to 0 at the target; at 12.5 units
            // away t is 0.5, so the rocket moves at half speed.
            float t = Mathf.InverseLerp(0f, distanceToDecelerate, distance);
            float rotationSpeed = Mathf.Lerp(0.0005f, 0.000005f, t);
            // Turns the forward vector toward the target position by a tiny angle, which is larger
            // when the rocket is close.
            Vector3 rotatedForward = Vector3.RotateTowards(transform.forward, target, rotationSpeed, 0.0f);
            transform.rotation = Quaternion.LookRotation(rotatedForward);
            transform.rotation = Quaternion.AngleAxis(t * 0.5f, Vector3.up) * transform.rotation;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * t * Time.deltaTime);
            // Because speed scales with t, movement slows toward zero near the target, so arrival
            // is declared within 0.1 units.
            if (distance < 0.1f)
            {
                SetToTarget();
                machineTradePlatform.RocketHasLanded();
                foreach (ParticleSystem particle in particlesIgnite)
                {
                    particle.Stop();
                }
                foreach (AudioSource audio in audioIgnite)
                {
                    audio.Stop();
                }
            }
        }

        public void SetToTarget()
        {
            enabled = false;
            transform.position = targetObject.transform.position;
            transform.rotation = targetObject.transform.rotation;
        }
    }
}
