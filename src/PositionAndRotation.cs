/*
 * Pairs a position and a rotation in one mutable object, so both can be passed or stored together.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class PositionAndRotation
    {
        public Vector3 position;
        public Quaternion rotation;

        public PositionAndRotation(Vector3 _position, Quaternion _rotation)
        {
            position = _position;
            rotation = _rotation;
        }
    }
}
