// Stand-in for UnityEngine.RaycastHit and QueryTriggerInteraction (Unity's engine is not available here): what a
// ray found, and whether queries see trigger colliders.
namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
        Collide = 2
    }

    /// <summary>A ray's hit: the point, the surface normal there, the distance from the ray's origin and the collider.</summary>
    public struct RaycastHit
    {
        private Vector3 hitPoint;
        private Vector3 hitNormal;
        private float hitDistance;
        private Collider hitCollider;

        internal RaycastHit(Vector3 _point, Vector3 _normal, float _distance, Collider _collider)
        {
            hitPoint = _point;
            hitNormal = _normal;
            hitDistance = _distance;
            hitCollider = _collider;
        }

        public Vector3 point
        {
            get { return hitPoint; }
            set { hitPoint = value; }
        }

        public Vector3 normal
        {
            get { return hitNormal; }
            set { hitNormal = value; }
        }

        public float distance
        {
            get { return hitDistance; }
            set { hitDistance = value; }
        }

        public Collider collider
        {
            get { return hitCollider; }
        }

        /// <summary>The collider's Rigidbody (on its GameObject or a parent), or null.</summary>
        public Rigidbody rigidbody
        {
            get { return hitCollider != null ? hitCollider.attachedRigidbody : null; }
        }

        /// <summary>The Rigidbody's transform when the collider has one, else the collider's own, as in Unity.</summary>
        public Transform transform
        {
            get
            {
                if (hitCollider == null)
                {
                    return null;
                }
                Rigidbody body = hitCollider.attachedRigidbody;
                return body != null ? body.transform : hitCollider.transform;
            }
        }
    }
}
