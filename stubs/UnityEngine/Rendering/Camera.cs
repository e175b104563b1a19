// Stand-in for UnityEngine.Camera, Plane and GeometryUtility (Unity's engine is not available here): holds the values set; rays and frustum from its transform.
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        private float fieldOfViewValue = 60f;
        private float nearClipPlaneValue = 0.3f;
        private float farClipPlaneValue = 1000f;
        private float orthographicSizeValue = 5f;
        private float aspectValue = -1f;
        private CameraClearFlags clearFlagsValue = CameraClearFlags.Skybox;
        private Color backgroundColorValue = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        private int cullingMaskValue = -1;
        private float depthValue;

        /// <summary>The first enabled camera on an active object tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    foreach (Camera camera in go.GetComponents<Camera>())
                    {
                        if (camera.enabled) { return camera; }
                    }
                }
                return null;
            }
        }

        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView
        {
            get { return fieldOfViewValue; }
            set { fieldOfViewValue = value; }
        }

        public float nearClipPlane
        {
            get { return nearClipPlaneValue; }
            set { nearClipPlaneValue = value; }
        }

        public float farClipPlane
        {
            get { return farClipPlaneValue; }
            set { farClipPlaneValue = value; }
        }

        public float orthographicSize
        {
            get { return orthographicSizeValue; }
            set { orthographicSizeValue = value; }
        }

        /// <summary>Width over height: the screen's unless set.</summary>
        public float aspect
        {
            get { return aspectValue > 0f ? aspectValue : (float)Screen.width / Screen.height; }
            set { aspectValue = value; }
        }

        public CameraClearFlags clearFlags
        {
            get { return clearFlagsValue; }
            set { clearFlagsValue = value; }
        }

        public Color backgroundColor
        {
            get { return backgroundColorValue; }
            set { backgroundColorValue = value; }
        }

        public int cullingMask
        {
            get { return cullingMaskValue; }
            set { cullingMaskValue = value; }
        }

        public float depth
        {
            get { return depthValue; }
            set { depthValue = value; }
        }

        /// <summary>Nothing is drawn in the stand-in.</summary>
        public void Render()
        {
        }

        /// <summary>A ray from the camera's position through the viewport point ((0.5, 0.5) is straight ahead).</summary>
        public Ray ViewportPointToRay(Vector3 _position)
        {
            float halfHeight = Mathf.Tan(fieldOfViewValue * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3((_position.x - 0.5f) * 2f * halfWidth, (_position.y - 0.5f) * 2f * halfHeight, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    /// <summary>A plane as the normal and the distance from the origin along it: points p on it have Dot(normal, p) + distance = 0.</summary>
    public struct Plane
    {
        private Vector3 normalValue;
        private float distanceValue;

        public Plane(Vector3 _normal, Vector3 _point)
        {
            normalValue = _normal.normalized;
            distanceValue = -Vector3.Dot(normalValue, _point);
        }

        public Plane(Vector3 _normal, float _distance)
        {
            normalValue = _normal.normalized;
            distanceValue = _distance;
        }

        public Vector3 normal
        {
            get { return normalValue; }
            set { normalValue = value; }
        }

        public float distance
        {
            get { return distanceValue; }
            set { distanceValue = value; }
        }

        /// <summary>Positive on the side the normal points to.</summary>
        public float GetDistanceToPoint(Vector3 _point)
        {
            return Vector3.Dot(normalValue, _point) + distanceValue;
        }
    }

    public static class GeometryUtility
    {
        /// <summary>The six planes of the camera's view (left, right, bottom, top, near, far), normals pointing inside.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera _camera)
        {
            Transform t = _camera.transform;
            Vector3 position = t.position;
            Vector3 forward = t.forward;
            Vector3 up = t.up;
            Vector3 right = t.right;
            float halfHeight = Mathf.Tan(_camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * _camera.aspect;
            Vector3 leftEdge = forward - right * halfWidth;
            Vector3 rightEdge = forward + right * halfWidth;
            Vector3 bottomEdge = forward - up * halfHeight;
            Vector3 topEdge = forward + up * halfHeight;
            return new Plane[]
            {
                new Plane(Vector3.Cross(up, leftEdge), position),
                new Plane(Vector3.Cross(rightEdge, up), position),
                new Plane(Vector3.Cross(bottomEdge, right), position),
                new Plane(Vector3.Cross(right, topEdge), position),
                new Plane(forward, position + forward * _camera.nearClipPlane),
                new Plane(-forward, position + forward * _camera.farClipPlane)
            };
        }

        /// <summary>True unless the box lies wholly outside one of the planes.</summary>
        public static bool TestPlanesAABB(Plane[] _planes, Bounds _bounds)
        {
            Vector3 min = _bounds.min;
            Vector3 max = _bounds.max;
            foreach (Plane plane in _planes)
            {
                Vector3 n = plane.normal;
                Vector3 farthest = new Vector3(n.x >= 0f ? max.x : min.x, n.y >= 0f ? max.y : min.y, n.z >= 0f ? max.z : min.z);
                if (plane.GetDistanceToPoint(farthest) < 0f) { return false; }
            }
            return true;
        }
    }
}
