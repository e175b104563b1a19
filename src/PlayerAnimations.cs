/*
 * Each method sets one bool parameter on the assigned Animator, so callers pass true to turn an
 * animation state on and false to turn it off.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerAnimations : MonoBehaviour
    {
        public Animator animator;
        public void AnimateInStorm(bool isPlaying)
        {
            animator.SetBool("ActiveStorm", isPlaying);
        }

        public void AnimateRecolt(bool isPlaying)
        {
            animator.SetBool("Recolt", isPlaying);
        }

        public void AnimateCrash(bool isPlaying)
        {
            animator.SetBool("Crash", isPlaying);
        }

        public void AnimateConstruct(bool isPlaying)
        {
            animator.SetBool("Construct", isPlaying);
        }
    }
}
