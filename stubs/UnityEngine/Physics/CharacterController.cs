// Stand-in for UnityEngine.CharacterController and CollisionFlags (Unity's engine is not available here): an upright
// capsule, seen as its bounds, that Move slides against the bounds of solid colliders and that climbs low steps.
using System.Collections.Generic;

namespace UnityEngine
{
    [System.Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        CollidedSides = 1,
        Above = 2,
        CollidedAbove = 2,
        Below = 4,
        CollidedBelow = 4
    }

    /// <summary>
    /// A collider moved by Move rather than by physics. Move goes sideways first, then up or down, one axis at a time,
    /// and stops each axis where the controller's bounds meet the bounds of a solid (non-trigger) collider; a solid
    /// whose top is within stepOffset of the feet is climbed instead, and feet sunk that little into a solid are lifted
    /// onto it. Other solids that the controller already overlaps when the move starts, and the colliders of its own
    /// hierarchy, are passed through. isGrounded tells whether the
    /// last move was stopped below. The triggers the controller enters or leaves get their messages at once.
    /// </summary>
    public class CharacterController : Collider
    {
        private Vector3 controllerCenter = Vector3.zero;
        private float controllerHeight = 2f;
        private float controllerRadius = 0.5f;
        private float controllerSlopeLimit = 45f;
        private float controllerStepOffset = 0.3f;
        private float controllerSkinWidth = 0.08f;
        private Vector3 controllerVelocity = Vector3.zero;
        private CollisionFlags lastCollisionFlags = CollisionFlags.None;

        public Vector3 center
        {
            get { return controllerCenter; }
            set { controllerCenter = value; }
        }

        public float height
        {
            get { return controllerHeight; }
            set { controllerHeight = value; }
        }

        public float radius
        {
            get { return controllerRadius; }
            set { controllerRadius = value; }
        }

        public float slopeLimit
        {
            get { return controllerSlopeLimit; }
            set { controllerSlopeLimit = value; }
        }

        public float stepOffset
        {
            get { return controllerStepOffset; }
            set { controllerStepOffset = value; }
        }

        public float skinWidth
        {
            get { return controllerSkinWidth; }
            set { controllerSkinWidth = value; }
        }

        /// <summary>The distance the last Move went, per second of that frame.</summary>
        public Vector3 velocity
        {
            get { return controllerVelocity; }
        }

        /// <summary>True when the last Move was stopped by a collider below.</summary>
        public bool isGrounded
        {
            get { return (lastCollisionFlags & CollisionFlags.Below) != 0; }
        }

        public CollisionFlags collisionFlags
        {
            get { return lastCollisionFlags; }
        }

        internal override Bounds ComputeWorldBounds()
        {
            Vector3 scale = Abs(transform.lossyScale);
            float worldRadius = Mathf.Abs(controllerRadius) * Mathf.Max(scale.x, scale.z);
            float halfHeight = Mathf.Max(Mathf.Abs(controllerHeight) * scale.y * 0.5f, worldRadius);
            return new Bounds(transform.TransformPoint(controllerCenter), new Vector3(worldRadius, halfHeight, worldRadius) * 2f);
        }

        /// <summary>Moves the transform by _motion, or less where solid colliders stop it; tells which sides were stopped.</summary>
        public CollisionFlags Move(Vector3 _motion)
        {
            if (!IsLive())
            {
                Debug.LogWarning("CharacterController.Move called on inactive controller");
                return CollisionFlags.None;
            }
            Vector3 start = transform.position;
            Bounds box = ComputeWorldBounds();
            List<Bounds> solids = SolidsAround(box, _motion, out float stepTop);
            CollisionFlags flags = CollisionFlags.None;
            Vector3 offset = Vector3.zero;
            for (int axis = 0; axis < 3; axis += 2)
            {
                float allowed = Sweep(box, offset, axis, _motion[axis], solids, true, ref stepTop);
                if (allowed != _motion[axis])
                {
                    flags |= CollisionFlags.Sides;
                }
                offset[axis] = allowed;
            }
            if (stepTop > box.min.y)
            {
                float unused = float.NegativeInfinity;
                offset.y += Sweep(box, offset, 1, stepTop - box.min.y, solids, false, ref unused);
            }
            float noStep = float.NegativeInfinity;
            float vertical = Sweep(box, offset, 1, _motion.y, solids, false, ref noStep);
            if (vertical != _motion.y)
            {
                flags |= _motion.y < 0f ? CollisionFlags.Below : CollisionFlags.Above;
            }
            offset.y += vertical;
            transform.position = start + offset;
            controllerVelocity = Time.deltaTime > 0f ? offset / Time.deltaTime : Vector3.zero;
            lastCollisionFlags = flags;
            return flags;
        }

        /// <summary>
        /// The bounds of the solid colliders that the move could meet. Of the solids that the controller already
        /// overlaps, only those whose top is within stepOffset above its feet are kept, and the highest such top is
        /// given in _sunkTop so that the move lifts the feet onto it; the others are passed through.
        /// </summary>
        private List<Bounds> SolidsAround(Bounds _box, Vector3 _motion, out float _sunkTop)
        {
            _sunkTop = float.NegativeInfinity;
            Bounds reach = _box;
            reach.Expand(Collider.Abs(_motion) * 2f + Vector3.one * (2f * (Mathf.Max(controllerStepOffset, 0f) + contactTolerance)));
            List<Bounds> solids = new List<Bounds>();
            foreach (Collider collider in LiveColliders())
            {
                if (collider.isTrigger || ReferenceEquals(collider, this) || collider.transform.IsChildOf(transform))
                {
                    continue;
                }
                Bounds solid = collider.ComputeWorldBounds();
                if (!reach.Intersects(solid))
                {
                    continue;
                }
                if (Overlap(_box, solid))
                {
                    if (solid.max.y - _box.min.y > controllerStepOffset)
                    {
                        continue;
                    }
                    _sunkTop = Mathf.Max(_sunkTop, solid.max.y);
                }
                solids.Add(solid);
            }
            return solids;
        }

        /// <summary>
        /// How far the box, shifted by _offset, can go along _axis, at most _delta, before it meets a solid. With
        /// _climb, a solid whose top is within stepOffset of the feet does not stop it; the highest such top is kept in
        /// _stepTop.
        /// </summary>
        private float Sweep(Bounds _box, Vector3 _offset, int _axis, float _delta, List<Bounds> _solids, bool _climb, ref float _stepTop)
        {
            if (_delta == 0f)
            {
                return 0f;
            }
            Vector3 low = _box.min + _offset;
            Vector3 high = _box.max + _offset;
            float allowed = _delta;
            foreach (Bounds solid in _solids)
            {
                if (!OverlapsAcross(low, high, solid, _axis))
                {
                    continue;
                }
                float gap = _delta > 0f ? solid.min[_axis] - high[_axis] : low[_axis] - solid.max[_axis];
                if (gap < -contactTolerance)
                {
                    continue;
                }
                gap = Mathf.Max(gap, 0f);
                if (gap >= Mathf.Abs(allowed))
                {
                    continue;
                }
                if (_climb && solid.max.y - low.y <= controllerStepOffset)
                {
                    _stepTop = Mathf.Max(_stepTop, solid.max.y);
                    continue;
                }
                allowed = _delta > 0f ? gap : -gap;
            }
            return allowed;
        }

        /// <summary>True when the box overlaps the solid (more than by contact) on the two axes other than _axis.</summary>
        private static bool OverlapsAcross(Vector3 _low, Vector3 _high, Bounds _solid, int _axis)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (axis == _axis)
                {
                    continue;
                }
                if (!(_low[axis] < _solid.max[axis] - contactTolerance && _high[axis] > _solid.min[axis] + contactTolerance))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
