// Stand-in for UnityEngine.Transform (Unity's engine is not available here): the hierarchy, local and world
// position, rotation and scale, directions, TransformPoint, LookAt, Rotate, Translate.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        private Vector3 localPositionValue = Vector3.zero;
        private Quaternion localRotationValue = Quaternion.identity;
        private Vector3 localScaleValue = Vector3.one;

        protected Transform()
        {
        }

        public bool hasChanged { get; set; }

        internal void CopyValuesFrom(Transform _source)
        {
            localPositionValue = _source.localPositionValue;
            localRotationValue = _source.localRotationValue;
            localScaleValue = _source.localScaleValue;
        }

        internal void TakeOver(Transform _old)
        {
            CopyValuesFrom(_old);
            parentTransform = _old.parentTransform;
            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(_old)] = this;
            }
            children.AddRange(_old.children);
            foreach (Transform child in children) { child.parentTransform = this; }
            _old.children.Clear();
            _old.parentTransform = null;
        }

        // ---- Hierarchy ----

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int _index)
        {
            return children[_index];
        }

        public void SetParent(Transform _parent)
        {
            SetParent(_parent, true);
        }

        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            if (parentTransform == _parent) { return; }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (parentTransform != null)
            {
                gameObject.SetScene(parentTransform.gameObject.scene);
                parentTransform.children.Remove(this);
            }
            parentTransform = ReferenceEquals(_parent, null) || _parent.isDestroyed ? null : _parent;
            if (parentTransform != null)
            {
                parentTransform.children.Add(this);
            }
            if (_worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parentTransform != null ? parentTransform.lossyScale : Vector3.one;
                localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive)
            {
                if (isActive) { PlayerLoop.WakeHierarchy(gameObject); }
                else { PlayerLoop.SleepHierarchy(gameObject); }
            }
        }

        private static float Divide(float _a, float _b)
        {
            return _b == 0f ? 0f : _a / _b;
        }

        public Transform Find(string _name)
        {
            string[] parts = _name.Split('/');
            Transform current = this;
            foreach (string part in parts)
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part) { next = child; break; }
                }
                if (next == null) { return null; }
                current = next;
            }
            return current;
        }

        public bool IsChildOf(Transform _parent)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
            {
                if (t == _parent) { return true; }
            }
            return false;
        }

        /// <summary>
        /// A transform without a parent always gives 0 in this stub, and SetSiblingIndex below does
        /// nothing for one. Unity orders the root objects of a scene, so there a root's sibling
        /// index is its place among them and can be changed.
        /// </summary>
        public int GetSiblingIndex()
        {
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        public void SetSiblingIndex(int _index)
        {
            if (parentTransform == null) { return; }
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Mathf.Clamp(_index, 0, parentTransform.children.Count), this);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        // ---- Local values ----

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value.normalized; hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        // ---- World values ----

        public Vector3 position
        {
            get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // This stub multiplies the scales component by component and ignores rotation. Unity
            // derives lossyScale from the world matrix, so under a rotated child the parent's
            // scale lands on other axes. For example, take a parent scaled (2,1,1) and a child
            // turned 90° about z with scale one. This stub gives (2,1,1), while Unity gives about
            // (1,2,1).
            get { return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public void SetPositionAndRotation(Vector3 _position, Quaternion _rotation)
        {
            position = _position;
            rotation = _rotation;
        }

        // ---- Conversions ----

        public Vector3 TransformPoint(Vector3 _point)
        {
            // This stub scales along this transform's own axes by lossyScale and then rotates.
            // Unity applies each ancestor's scale along that ancestor's axes. With non-uniform
            // scale above a rotated transform, the point therefore differs from Unity's.
            return position + rotation * Vector3.Scale(lossyScale, _point);
        }

        public Vector3 TransformPoint(float _x, float _y, float _z)
        {
            return TransformPoint(new Vector3(_x, _y, _z));
        }

        public Vector3 InverseTransformPoint(Vector3 _point)
        {
            Vector3 scale = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (_point - position);
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }

        public Vector3 TransformDirection(Vector3 _direction)
        {
            return rotation * _direction;
        }

        // ---- Movements ----

        public void Translate(Vector3 _translation)
        {
            Translate(_translation, Space.Self);
        }

        public void Translate(Vector3 _translation, Space _relativeTo)
        {
            position += _relativeTo == Space.World ? _translation : TransformDirection(_translation);
        }

        public void Translate(float _x, float _y, float _z)
        {
            Translate(new Vector3(_x, _y, _z), Space.Self);
        }

        public void Translate(float _x, float _y, float _z, Space _relativeTo)
        {
            Translate(new Vector3(_x, _y, _z), _relativeTo);
        }

        public void Translate(Vector3 _translation, Transform _relativeTo)
        {
            position += _relativeTo != null ? _relativeTo.TransformDirection(_translation) : _translation;
        }

        public void Rotate(Vector3 _eulers)
        {
            Rotate(_eulers, Space.Self);
        }

        public void Rotate(Vector3 _eulers, Space _relativeTo)
        {
            Quaternion turn = Quaternion.Euler(_eulers);
            if (_relativeTo == Space.Self)
            {
                localRotation = localRotationValue * turn;
            }
            else
            {
                rotation = turn * rotation;
            }
        }

        public void Rotate(float _x, float _y, float _z)
        {
            Rotate(new Vector3(_x, _y, _z), Space.Self);
        }

        public void Rotate(float _x, float _y, float _z, Space _relativeTo)
        {
            Rotate(new Vector3(_x, _y, _z), _relativeTo);
        }

        public void Rotate(Vector3 _axis, float _angle)
        {
            Rotate(_axis, _angle, Space.Self);
        }

        public void Rotate(Vector3 _axis, float _angle, Space _relativeTo)
        {
            if (_relativeTo == Space.Self)
            {
                localRotation = localRotationValue * Quaternion.AngleAxis(_angle, _axis);
            }
            else
            {
                rotation = Quaternion.AngleAxis(_angle, _axis) * rotation;
            }
        }

        public void RotateAround(Vector3 _point, Vector3 _axis, float _angle)
        {
            Quaternion turn = Quaternion.AngleAxis(_angle, _axis);
            position = _point + turn * (position - _point);
            rotation = turn * rotation;
        }

        public void LookAt(Transform _target)
        {
            LookAt(_target.position, Vector3.up);
        }

        public void LookAt(Transform _target, Vector3 _worldUp)
        {
            LookAt(_target.position, _worldUp);
        }

        public void LookAt(Vector3 _worldPosition)
        {
            LookAt(_worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 _worldPosition, Vector3 _worldUp)
        {
            Vector3 direction = _worldPosition - position;
            if (direction.sqrMagnitude < 1e-12f) { return; }
            rotation = Quaternion.LookRotation(direction, _worldUp);
        }
    }
}
