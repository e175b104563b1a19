/*
 * Builds a world-space box around every renderer under a GameObject, and draws uniformly random
 * points inside a box with Unity's random generator.
 */
using UnityEngine;

namespace SpaceCraft
{

    public static class BoundsHelper
    {
        // gives global bounds encomassing all renderers of object and child
        public static Bounds GetBoundsOfChildren(GameObject _gameObject)
        {
            // The box starts with zero size at the object's pivot, so the pivot is always
            // included. With no renderers, that empty box is what comes back.
            var bounds = new Bounds(_gameObject.transform.position, new Vector3(0, 0, 0));
            Renderer[] renderers = _gameObject.GetComponentsInChildren<Renderer>();
            if (renderers.Length > 0)
            {
                foreach (Renderer render in renderers)
                {
                    bounds.Encapsulate(render.bounds);
                }
            }
            return bounds;
        }

        public static Vector3 RandomPointInBounds(Bounds bounds)
        {
            return new Vector3(
           Random.Range(bounds.min.x, bounds.max.x),
          Random.Range(bounds.min.y, bounds.max.y),
           Random.Range(bounds.min.z, bounds.max.z));
        }
    }
}
