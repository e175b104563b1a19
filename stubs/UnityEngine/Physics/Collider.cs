// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider, CapsuleCollider and MeshCollider (Unity's engine is
// not available here): each shape is seen by Physics as its world axis-aligned bounds, computed from the transform.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A shape that the physics queries and triggers see through its world axis-aligned bounds. Every collider made is
    /// known to Physics; only enabled ones on active GameObjects take part.
    /// </summary>
    public abstract class Collider : Component
    {
        private static readonly List<Collider> allColliders = new List<Collider>();
        private bool colliderEnabled = true;
        private bool colliderIsTrigger;

        protected Collider()
        {
            allColliders.Add(this);
        }

        /// <summary>The colliders that take part in physics now: not destroyed, enabled, on an active GameObject.</summary>
        internal static List<Collider> LiveColliders()
        {
            allColliders.RemoveAll(c => c.isDestroyed);
            List<Collider> live = new List<Collider>();
            foreach (Collider collider in allColliders)
            {
                if (collider.IsLive())
                {
                    live.Add(collider);
                }
            }
            return live;
        }

        internal bool IsLive()
        {
            return !isDestroyed && colliderEnabled && gameObject != null && !gameObject.isDestroyed && gameObject.activeInHierarchy;
        }

        public bool enabled
        {
            get { return colliderEnabled; }
            set { colliderEnabled = value; }
        }

        public bool isTrigger
        {
            get { return colliderIsTrigger; }
            set { colliderIsTrigger = value; }
        }

        /// <summary>The world axis-aligned box around the shape; an empty box at the origin when the collider is disabled or inactive, as in Unity.</summary>
        public Bounds bounds
        {
            get { return IsLive() ? ComputeWorldBounds() : new Bounds(Vector3.zero, Vector3.zero); }
        }

        /// <summary>The Rigidbody on this GameObject or its nearest parent that has one, or null.</summary>
        public Rigidbody attachedRigidbody
        {
            get { return gameObject != null ? gameObject.GetComponentInParent<Rigidbody>() : null; }
        }

        /// <summary>The point of the collider nearest to _position; _position itself when it is inside.</summary>
        public virtual Vector3 ClosestPoint(Vector3 _position)
        {
            return ComputeWorldBounds().ClosestPoint(_position);
        }

        /// <summary>The shape's world axis-aligned bounds, whatever the collider's state.</summary>
        internal abstract Bounds ComputeWorldBounds();

        /// <summary>The axis-aligned box around a box of the given half extents (already scaled), centred on a local point and turned by the transform's rotation.</summary>
        internal static Bounds OrientedBox(Transform _transform, Vector3 _localCenter, Vector3 _scaledHalfExtents)
        {
            Quaternion rotation = _transform.rotation;
            Vector3 axisX = rotation * new Vector3(_scaledHalfExtents.x, 0f, 0f);
            Vector3 axisY = rotation * new Vector3(0f, _scaledHalfExtents.y, 0f);
            Vector3 axisZ = rotation * new Vector3(0f, 0f, _scaledHalfExtents.z);
            Vector3 extents = new Vector3(
                Mathf.Abs(axisX.x) + Mathf.Abs(axisY.x) + Mathf.Abs(axisZ.x),
                Mathf.Abs(axisX.y) + Mathf.Abs(axisY.y) + Mathf.Abs(axisZ.y),
                Mathf.Abs(axisX.z) + Mathf.Abs(axisY.z) + Mathf.Abs(axisZ.z));
            return new Bounds(_transform.TransformPoint(_localCenter), extents * 2f);
        }

        /// <summary>Overlaps thinner than this count as mere contact (rounding of positions).</summary>
        internal const float contactTolerance = 1e-4f;

        /// <summary>True when the two boxes overlap by more than contact on every axis (touching faces do not count).</summary>
        internal static bool Overlap(Bounds _a, Bounds _b)
        {
            Vector3 lowA = _a.min;
            Vector3 highA = _a.max;
            Vector3 lowB = _b.min;
            Vector3 highB = _b.max;
            for (int axis = 0; axis < 3; axis++)
            {
                if (!(lowA[axis] < highB[axis] - contactTolerance && highA[axis] > lowB[axis] + contactTolerance))
                {
                    return false;
                }
            }
            return true;
        }

        internal static Vector3 Abs(Vector3 _value)
        {
            return new Vector3(Mathf.Abs(_value.x), Mathf.Abs(_value.y), Mathf.Abs(_value.z));
        }
    }

    /// <summary>A box of the given size around a local center.</summary>
    public class BoxCollider : Collider
    {
        private Vector3 boxCenter = Vector3.zero;
        private Vector3 boxSize = Vector3.one;

        /// <summary>The box's center in the GameObject's local space.</summary>
        public Vector3 center
        {
            get { return boxCenter; }
            set { boxCenter = value; }
        }

        /// <summary>The box's size in the GameObject's local space.</summary>
        public Vector3 size
        {
            get { return boxSize; }
            set { boxSize = value; }
        }

        internal override Bounds ComputeWorldBounds()
        {
            return OrientedBox(transform, boxCenter, Vector3.Scale(Abs(transform.lossyScale), Abs(boxSize)) * 0.5f);
        }

        /// <summary>Clamps the point into the box in local space, so a turned box is followed exactly.</summary>
        public override Vector3 ClosestPoint(Vector3 _position)
        {
            Vector3 local = transform.InverseTransformPoint(_position);
            Vector3 half = Abs(boxSize) * 0.5f;
            Vector3 low = boxCenter - half;
            Vector3 high = boxCenter + half;
            bool inside = local.x >= low.x && local.x <= high.x
                && local.y >= low.y && local.y <= high.y
                && local.z >= low.z && local.z <= high.z;
            if (inside)
            {
                return _position;
            }
            Vector3 clamped = new Vector3(
                Mathf.Clamp(local.x, low.x, high.x),
                Mathf.Clamp(local.y, low.y, high.y),
                Mathf.Clamp(local.z, low.z, high.z));
            return transform.TransformPoint(clamped);
        }
    }

    /// <summary>A sphere around a local center; its radius is scaled by the largest axis of the scale.</summary>
    public class SphereCollider : Collider
    {
        private Vector3 sphereCenter = Vector3.zero;
        private float sphereRadius = 0.5f;

        public Vector3 center
        {
            get { return sphereCenter; }
            set { sphereCenter = value; }
        }

        public float radius
        {
            get { return sphereRadius; }
            set { sphereRadius = value; }
        }

        private float WorldRadius()
        {
            Vector3 scale = Abs(transform.lossyScale);
            return Mathf.Abs(sphereRadius) * Mathf.Max(scale.x, Mathf.Max(scale.y, scale.z));
        }

        internal override Bounds ComputeWorldBounds()
        {
            float worldRadius = WorldRadius();
            return new Bounds(transform.TransformPoint(sphereCenter), Vector3.one * (worldRadius * 2f));
        }

        public override Vector3 ClosestPoint(Vector3 _position)
        {
            Vector3 worldCenter = transform.TransformPoint(sphereCenter);
            float worldRadius = WorldRadius();
            Vector3 offset = _position - worldCenter;
            if (offset.sqrMagnitude <= worldRadius * worldRadius)
            {
                return _position;
            }
            return worldCenter + offset.normalized * worldRadius;
        }
    }

    /// <summary>A capsule along a local axis (direction 0 = X, 1 = Y, 2 = Z) around a local center.</summary>
    public class CapsuleCollider : Collider
    {
        private Vector3 capsuleCenter = Vector3.zero;
        private float capsuleRadius = 0.5f;
        private float capsuleHeight = 2f;
        private int capsuleDirection = 1;

        public Vector3 center
        {
            get { return capsuleCenter; }
            set { capsuleCenter = value; }
        }

        public float radius
        {
            get { return capsuleRadius; }
            set { capsuleRadius = value; }
        }

        public float height
        {
            get { return capsuleHeight; }
            set { capsuleHeight = value; }
        }

        public int direction
        {
            get { return capsuleDirection; }
            set { capsuleDirection = value; }
        }

        internal override Bounds ComputeWorldBounds()
        {
            Vector3 scale = Abs(transform.lossyScale);
            int axis = Mathf.Clamp(capsuleDirection, 0, 2);
            float radiusScale = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (i != axis)
                {
                    radiusScale = Mathf.Max(radiusScale, scale[i]);
                }
            }
            float worldRadius = Mathf.Abs(capsuleRadius) * radiusScale;
            Vector3 half = new Vector3(worldRadius, worldRadius, worldRadius);
            half[axis] = Mathf.Max(Mathf.Abs(capsuleHeight) * scale[axis] * 0.5f, worldRadius);
            return OrientedBox(transform, capsuleCenter, half);
        }
    }

    /// <summary>A mesh's collider, seen as a unit cube around the GameObject's pivot, scaled and turned by the transform.</summary>
    public class MeshCollider : Collider
    {
        internal override Bounds ComputeWorldBounds()
        {
            return OrientedBox(transform, Vector3.zero, Abs(transform.lossyScale) * 0.5f);
        }
    }
}
