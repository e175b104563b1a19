/*
 * Launches a rocket by giving it a Rigidbody, playing its ignition effects, and pushing it upward
 * with a force that grows each tick, plus slight random drift and spin. StopRocketing halts it by
 * removing the body and the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class MachineRocket : MonoBehaviour
    {
        public List<ParticleSystem> particlesIgnite;
        public List<AudioSource> audioIgnite;
        /// <summary>
        /// Seconds before the rocket is destroyed, used only when Ignite is called with _destroy
        /// true.
        /// </summary>
        private float destroyAfter = 40;
        private float thrust;
        private float thrustIncrease = 1.1f;
        private Rigidbody rigidbody;


        public void Ignite(bool _destroy = true)
        {
            rigidbody = (gameObject.GetComponent<Rigidbody>() == null) ? gameObject.AddComponent<Rigidbody>() : gameObject.GetComponent<Rigidbody>();
            thrust = 10f;
            foreach (ParticleSystem particle in particlesIgnite)
            {
                particle.Play();
            }
            foreach (AudioSource audio in audioIgnite)
            {
                audio.Play();
            }
            StartCoroutine(GraduallyGo(0.1f));
            if (_destroy == true)
            {
                Destroy(gameObject, destroyAfter);
            }
        }

        private IEnumerator GraduallyGo(float timeRepeat)
        {
            while (true)
            {
                rigidbody.AddForce(transform.forward * UnityEngine.Random.Range(0f, 0.05f));
                rigidbody.AddForce(transform.right * UnityEngine.Random.Range(0f, 0.05f));
                rigidbody.AddTorque(transform.up * thrustIncrease);
                // Thrust grows by 1.21 each 0.1 s tick from its starting 10, so after ten ticks
                // the upward force is 22.1.
                thrust += (thrustIncrease * thrustIncrease);
                rigidbody.AddForce(transform.up * thrust);
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        public void StopRocketing()
        {
            if (rigidbody != null)
            {
                rigidbody.velocity = Vector3.zero;                
            }
            // Removes the Rigidbody; Ignite adds one back if it is missing on the next launch.
            Destroy(gameObject.GetComponent<Rigidbody>());
            StopAllCoroutines();
        }
    }
}
