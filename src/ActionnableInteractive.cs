/*
 * Adds hover and action feedback for an Actionnable on the same object. Hovering swaps which
 * GameObjects are active, and acting plays every listed sound and particle system. Actionnable
 * calls the three public methods.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class ActionnableInteractive : MonoBehaviour
    {
        public List<GameObject> enableOnHover;
        public List<GameObject> disableOnHover;
        public List<AudioSource> soundsOnAction;
        public List<ParticleSystem> particlesOnAction;

        /// <summary>
        /// Starts in the not-hovered state: enableOnHover objects inactive, disableOnHover objects
        /// active.
        /// </summary>
        public void Start()
        {
            SetObjectVisibility(false);
        }

        public void OnActionInteractive()
        {
            foreach (AudioSource sound in soundsOnAction)
            {
                sound.Play();
            }
            foreach (ParticleSystem particles in particlesOnAction)
            {
                particles.Play();
            }
        }

        public void OnHoverInteractive()
        {
            SetObjectVisibility(true);
        }

        public void OnHoverOutInteractive()
        {
            SetObjectVisibility(false);
        }

        /// <summary>
        /// The two lists are always set to opposite states, and the second loop runs last, so an
        /// object placed in both ends up in its disableOnHover state.
        /// </summary>
        private void SetObjectVisibility(bool _show)
        {
            foreach (GameObject shown in enableOnHover)
            {
                shown.SetActive(_show);
            }
            foreach (GameObject hidden in disableOnHover)
            {
                hidden.SetActive(!_show);
            }
        }
    }
}
