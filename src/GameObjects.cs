using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// Helpers that act on every child of a GameObject.
    /// </summary>
    public static class GameObjects
    {
        /// <summary>
        /// Destroys every child at the end of the frame; with goActive false they are also deactivated at once,
        /// so they vanish from the hierarchy's active objects in this frame already.
        /// </summary>
        public static void DestroyAllChildren(GameObject _parent, bool goActive = true)
        {
            foreach (Transform child in _parent.transform)
            {
                if (!goActive)
                {
                    child.gameObject.SetActive(false);
                }
                Object.Destroy(child.gameObject);
            }
        }

        public static void RemoveCollidersOnChildren(GameObject _gameObject, bool _includeInactive = true)
        {
            foreach (Collider collider in _gameObject.GetComponentsInChildren<Collider>(_includeInactive))
            {
                Object.Destroy(collider);
            }
        }

        public static void RemoveParticlesOnChildren(GameObject _gameObject)
        {
            foreach (ParticleSystem particles in _gameObject.GetComponentsInChildren<ParticleSystem>(true))
            {
                Object.Destroy(particles);
            }
        }

        public static void SetKinematicOnChildren(GameObject _gameObject, bool _isKinematic)
        {
            foreach (Rigidbody rigidbody in _gameObject.GetComponentsInChildren<Rigidbody>(true))
            {
                rigidbody.isKinematic = _isKinematic;
            }
        }
    }
}
