/*
 * Answers two queries about the player: whether a bounds box lies inside viewCamera's frustum, and
 * whether a point is farther than a given distance from this transform.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerPerformances : MonoBehaviour
    {
        public bool IsSeenByCamera(Bounds _bounds)
        {
            // The frustum planes are rebuilt from viewCamera on every call.
            return GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(viewCamera), _bounds);
        }
        public bool IsFarerThan(Vector3 _position, float _distance)
        {
            return Vector3.Distance(transform.position, _position) > _distance;
        }
        // current camera of the player
        public Camera viewCamera;

    }
}
