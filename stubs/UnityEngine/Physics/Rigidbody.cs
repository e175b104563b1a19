// Stand-in for UnityEngine.Rigidbody and ForceMode (Unity's engine is not available here): a body that holds its
// values; forces change its velocity as one physics step would, but nothing moves it (no rigid-body dynamics).
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    /// <summary>
    /// Holds mass, drag, gravity and kinematic flags and a velocity. AddForce and AddTorque change the velocity by
    /// what the force gives over one fixed step (or at once for Impulse and VelocityChange); a kinematic body ignores
    /// forces. The transform is never moved by the body.
    /// </summary>
    public class Rigidbody : Component
    {
        private float bodyMass = 1f;
        private float bodyDrag;
        private float bodyAngularDrag = 0.05f;
        private bool bodyUseGravity = true;
        private bool bodyIsKinematic;
        private Vector3 bodyVelocity = Vector3.zero;
        private Vector3 bodyAngularVelocity = Vector3.zero;

        public float mass
        {
            get { return bodyMass; }
            set { bodyMass = Mathf.Max(value, 1e-7f); }
        }

        public float drag
        {
            get { return bodyDrag; }
            set { bodyDrag = value; }
        }

        public float angularDrag
        {
            get { return bodyAngularDrag; }
            set { bodyAngularDrag = value; }
        }

        public bool useGravity
        {
            get { return bodyUseGravity; }
            set { bodyUseGravity = value; }
        }

        public bool isKinematic
        {
            get { return bodyIsKinematic; }
            set { bodyIsKinematic = value; }
        }

        public Vector3 velocity
        {
            get { return bodyVelocity; }
            set { bodyVelocity = value; }
        }

        public Vector3 angularVelocity
        {
            get { return bodyAngularVelocity; }
            set { bodyAngularVelocity = value; }
        }

        public void AddForce(Vector3 _force)
        {
            AddForce(_force, ForceMode.Force);
        }

        public void AddForce(Vector3 _force, ForceMode _mode)
        {
            if (bodyIsKinematic)
            {
                return;
            }
            bodyVelocity += VelocityChange(_force, _mode);
        }

        public void AddTorque(Vector3 _torque)
        {
            AddTorque(_torque, ForceMode.Force);
        }

        public void AddTorque(Vector3 _torque, ForceMode _mode)
        {
            if (bodyIsKinematic)
            {
                return;
            }
            bodyAngularVelocity += VelocityChange(_torque, _mode);
        }

        private Vector3 VelocityChange(Vector3 _force, ForceMode _mode)
        {
            switch (_mode)
            {
                case ForceMode.Impulse:
                    return _force / bodyMass;
                case ForceMode.VelocityChange:
                    return _force;
                case ForceMode.Acceleration:
                    return _force * Time.fixedDeltaTime;
                default:
                    return _force / bodyMass * Time.fixedDeltaTime;
            }
        }
    }
}
