/*
 * Plays the assigned particle system with its shape flattened to a thin line along x, then
 * destroys the whole object after _duration seconds.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class ParticlesRay : MonoBehaviour
    {
        public ParticleSystem particles;
        public void FireRay(Vector3 _from, Vector3 _to, float _duration)
        {
            Debug.Log("FIRE");
            particles.Play();
            ParticleSystem.ShapeModule shape = particles.shape;
            shape.scale = new Vector3(1f, 0.01f, 0.01f);
            Destroy(this.gameObject, _duration);
        }
    }
}
