// Stand-in for UnityEngine.Physics (Unity's engine is not available here): raycasts and overlap queries tested
// against colliders' world bounds with layer masks, and trigger messages when bounds start, go on or stop overlapping.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Plain physics on axis-aligned bounds. Queries see only enabled colliders on active GameObjects whose layer is in
    /// the mask; triggers are seen unless the query (or queriesHitTriggers) says otherwise. A ray does not hit a
    /// collider whose bounds hold its origin, as in Unity. There is no rigid-body dynamics.
    /// </summary>
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        /// <summary>How far inside a box a ray's origin may lie and still count as on its surface (rounding).</summary>
        private const float surfaceTolerance = 1e-4f;

        private sealed class TriggerPair
        {
            public readonly Collider first;
            public readonly Collider second;

            public TriggerPair(Collider _first, Collider _second)
            {
                first = _first;
                second = _second;
            }
        }

        private static Vector3 gravityValue = new Vector3(0f, -9.81f, 0f);
        private static bool hitTriggers = true;
        private static readonly Dictionary<long, TriggerPair> overlappingPairs = new Dictionary<long, TriggerPair>();

        public static Vector3 gravity
        {
            get { return gravityValue; }
            set { gravityValue = value; }
        }

        /// <summary>Whether queries see triggers when they ask QueryTriggerInteraction.UseGlobal (Unity's default: true).</summary>
        public static bool queriesHitTriggers
        {
            get { return hitTriggers; }
            set { hitTriggers = value; }
        }

        // ---- Raycasts ----

        public static bool Raycast(Vector3 _origin, Vector3 _direction, float _maxDistance = Mathf.Infinity, int _layerMask = DefaultRaycastLayers, QueryTriggerInteraction _queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(new Ray(_origin, _direction), out RaycastHit hit, _maxDistance, _layerMask, _queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 _origin, Vector3 _direction, out RaycastHit _hitInfo, float _maxDistance = Mathf.Infinity, int _layerMask = DefaultRaycastLayers, QueryTriggerInteraction _queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(new Ray(_origin, _direction), out _hitInfo, _maxDistance, _layerMask, _queryTriggerInteraction);
        }

        public static bool Raycast(Ray _ray, float _maxDistance = Mathf.Infinity, int _layerMask = DefaultRaycastLayers, QueryTriggerInteraction _queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(_ray, out RaycastHit hit, _maxDistance, _layerMask, _queryTriggerInteraction);
        }

        /// <summary>The nearest hit along the ray within _maxDistance, in _hitInfo; false (and an empty hit) when nothing is hit.</summary>
        public static bool Raycast(Ray _ray, out RaycastHit _hitInfo, float _maxDistance = Mathf.Infinity, int _layerMask = DefaultRaycastLayers, QueryTriggerInteraction _queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            _hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in CastRay(_ray, _maxDistance, _layerMask, _queryTriggerInteraction))
            {
                if (!found || hit.distance < _hitInfo.distance)
                {
                    _hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>Every hit along the ray within _maxDistance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray _ray, float _maxDistance = Mathf.Infinity, int _layerMask = DefaultRaycastLayers, QueryTriggerInteraction _queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> hits = CastRay(_ray, _maxDistance, _layerMask, _queryTriggerInteraction);
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 _origin, Vector3 _direction, float _maxDistance = Mathf.Infinity, int _layerMask = DefaultRaycastLayers, QueryTriggerInteraction _queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return RaycastAll(new Ray(_origin, _direction), _maxDistance, _layerMask, _queryTriggerInteraction);
        }

        private static List<RaycastHit> CastRay(Ray _ray, float _maxDistance, int _layerMask, QueryTriggerInteraction _queryTriggerInteraction)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 direction = _ray.direction;
            if (direction.sqrMagnitude < 1e-12f || _maxDistance < 0f)
            {
                return hits;
            }
            foreach (Collider collider in Collider.LiveColliders())
            {
                if (!Passes(collider, _layerMask, _queryTriggerInteraction))
                {
                    continue;
                }
                if (IntersectRay(collider.ComputeWorldBounds(), _ray.origin, direction, out float distance, out Vector3 normal) && distance <= _maxDistance)
                {
                    hits.Add(new RaycastHit(_ray.origin + direction * distance, normal, distance, collider));
                }
            }
            return hits;
        }

        /// <summary>
        /// Slab test of a ray against a box. Gives the entry distance and the normal of the face entered; false when
        /// the ray misses, or when the origin is inside the box (a ray leaving a box does not hit it).
        /// </summary>
        private static bool IntersectRay(Bounds _bounds, Vector3 _origin, Vector3 _direction, out float _distance, out Vector3 _normal)
        {
            _distance = 0f;
            _normal = Vector3.zero;
            Vector3 low = _bounds.min;
            Vector3 high = _bounds.max;
            float tNear = float.NegativeInfinity;
            float tFar = float.PositiveInfinity;
            int nearAxis = -1;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = _origin[axis];
                float step = _direction[axis];
                if (Mathf.Abs(step) < 1e-9f)
                {
                    if (origin < low[axis] || origin > high[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (low[axis] - origin) / step;
                float t2 = (high[axis] - origin) / step;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > tNear)
                {
                    tNear = t1;
                    nearAxis = axis;
                }
                if (t2 < tFar)
                {
                    tFar = t2;
                }
                if (tNear > tFar)
                {
                    return false;
                }
            }
            if (nearAxis < 0 || tNear < -surfaceTolerance)
            {
                return false;
            }
            _distance = Mathf.Max(tNear, 0f);
            _normal[nearAxis] = _direction[nearAxis] > 0f ? -1f : 1f;
            return true;
        }

        private static bool Passes(Collider _collider, int _layerMask, QueryTriggerInteraction _queryTriggerInteraction)
        {
            int layer = _collider.gameObject.layer;
            if (layer < 0 || layer > 31 || (_layerMask & (1 << layer)) == 0)
            {
                return false;
            }
            if (_collider.isTrigger)
            {
                if (_queryTriggerInteraction == QueryTriggerInteraction.Ignore)
                {
                    return false;
                }
                if (_queryTriggerInteraction == QueryTriggerInteraction.UseGlobal && !hitTriggers)
                {
                    return false;
                }
            }
            return true;
        }

        // ---- Overlaps ----

        public static Collider[] OverlapBox(Vector3 _center, Vector3 _halfExtents)
        {
            return OverlapBox(_center, _halfExtents, Quaternion.identity, AllLayers, QueryTriggerInteraction.UseGlobal);
        }

        /// <summary>The colliders whose bounds overlap the box (its axis-aligned bounds when it is turned).</summary>
        public static Collider[] OverlapBox(Vector3 _center, Vector3 _halfExtents, Quaternion _orientation, int _layerMask = AllLayers, QueryTriggerInteraction _queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 half = Collider.Abs(_halfExtents);
            Vector3 axisX = _orientation * new Vector3(half.x, 0f, 0f);
            Vector3 axisY = _orientation * new Vector3(0f, half.y, 0f);
            Vector3 axisZ = _orientation * new Vector3(0f, 0f, half.z);
            Vector3 extents = Collider.Abs(axisX) + Collider.Abs(axisY) + Collider.Abs(axisZ);
            Bounds box = new Bounds(_center, extents * 2f);
            List<Collider> found = new List<Collider>();
            foreach (Collider collider in Collider.LiveColliders())
            {
                if (Passes(collider, _layerMask, _queryTriggerInteraction) && box.Intersects(collider.ComputeWorldBounds()))
                {
                    found.Add(collider);
                }
            }
            return found.ToArray();
        }

        /// <summary>The colliders whose bounds come within _radius of _position.</summary>
        public static Collider[] OverlapSphere(Vector3 _position, float _radius, int _layerMask = AllLayers, QueryTriggerInteraction _queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider collider in Collider.LiveColliders())
            {
                if (Passes(collider, _layerMask, _queryTriggerInteraction) && collider.ComputeWorldBounds().SqrDistance(_position) <= _radius * _radius)
                {
                    found.Add(collider);
                }
            }
            return found.ToArray();
        }

        /// <summary>Nothing to do: bounds are read from the transforms at each query, so physics never lags behind them.</summary>
        public static void SyncTransforms()
        {
        }

        // ---- Triggers ----

        /// <summary>
        /// Called after each FixedUpdate: for every pair of colliders, at least one a trigger, on different GameObjects
        /// (and not under one Rigidbody), whose bounds overlap (more than touching), sends OnTriggerEnter(other) on the step they start to
        /// overlap, OnTriggerStay(other) on the later steps, OnTriggerExit(other) on the step they stop, to the scripts
        /// of both GameObjects. A pair whose collider is destroyed, disabled or deactivated is dropped without a message,
        /// as in Unity.
        /// </summary>
        internal static void UpdateTriggers()
        {
            List<Collider> live = Collider.LiveColliders();
            int count = live.Count;
            Bounds[] worldBounds = new Bounds[count];
            for (int i = 0; i < count; i++)
            {
                worldBounds[i] = live[i].ComputeWorldBounds();
            }
            Rigidbody[] bodies = new Rigidbody[count];
            bool[] bodyKnown = new bool[count];
            HashSet<long> touching = new HashSet<long>();
            List<TriggerPair> entered = new List<TriggerPair>();
            List<TriggerPair> stayed = new List<TriggerPair>();
            for (int i = 0; i < count; i++)
            {
                if (!live[i].isTrigger)
                {
                    continue;
                }
                for (int j = 0; j < count; j++)
                {
                    if (j == i || (live[j].isTrigger && j < i) || !Collider.Overlap(worldBounds[i], worldBounds[j]))
                    {
                        continue;
                    }
                    if (!CanTouch(live[i], BodyOf(live, bodies, bodyKnown, i), live[j], BodyOf(live, bodies, bodyKnown, j)))
                    {
                        continue;
                    }
                    long key = PairKey(live[i], live[j]);
                    touching.Add(key);
                    if (overlappingPairs.TryGetValue(key, out TriggerPair pair))
                    {
                        stayed.Add(pair);
                    }
                    else
                    {
                        pair = new TriggerPair(live[i], live[j]);
                        overlappingPairs[key] = pair;
                        entered.Add(pair);
                    }
                }
            }
            List<TriggerPair> exited = new List<TriggerPair>();
            foreach (KeyValuePair<long, TriggerPair> entry in overlappingPairs.ToList())
            {
                if (touching.Contains(entry.Key))
                {
                    continue;
                }
                overlappingPairs.Remove(entry.Key);
                if (entry.Value.first.IsLive() && entry.Value.second.IsLive())
                {
                    exited.Add(entry.Value);
                }
            }
            Send(exited, "OnTriggerExit");
            Send(entered, "OnTriggerEnter");
            Send(stayed, "OnTriggerStay");
        }

        private static Rigidbody BodyOf(List<Collider> _live, Rigidbody[] _bodies, bool[] _known, int _index)
        {
            if (!_known[_index])
            {
                _bodies[_index] = _live[_index].attachedRigidbody;
                _known[_index] = true;
            }
            return _bodies[_index];
        }

        private static bool CanTouch(Collider _a, Rigidbody _bodyA, Collider _b, Rigidbody _bodyB)
        {
            if (!_a.isTrigger && !_b.isTrigger)
            {
                return false;
            }
            if (ReferenceEquals(_a.gameObject, _b.gameObject))
            {
                return false;
            }
            return _bodyA == null || !ReferenceEquals(_bodyA, _bodyB);
        }

        private static long PairKey(Collider _a, Collider _b)
        {
            long idA = (uint)_a.GetInstanceID();
            long idB = (uint)_b.GetInstanceID();
            return idA < idB ? (idA << 32) | idB : (idB << 32) | idA;
        }

        private static void Send(List<TriggerPair> _pairs, string _message)
        {
            foreach (TriggerPair pair in _pairs)
            {
                SendTo(pair.first, pair.second, _message);
                SendTo(pair.second, pair.first, _message);
            }
        }

        private static void SendTo(Collider _receiver, Collider _other, string _message)
        {
            GameObject receiver = _receiver.gameObject;
            if (_receiver.isDestroyed || _other.isDestroyed || receiver == null)
            {
                return;
            }
            receiver.SendMessage(_message, _other, SendMessageOptions.DontRequireReceiver);
        }
    }
}
