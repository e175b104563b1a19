/*
 * Snaps the ghost down to a grid after other movement each frame. A gridSize of 0 turns snapping
 * off, and noYAxis keeps the current height.
 */
using UnityEngine;


namespace SpaceCraft
{
    public class ConstraintOnGrid : BuildConstraint
    {
        private Vector3 positionSticked;
        public float gridSize;
        public bool noYAxis;

        private void Start()
        {
            isConstraintRespected = true;
            base.Start();
        }

        private void LateUpdate()
        {
            if (gridSize != 0)
            {
                if (!noYAxis)
                {
                    positionSticked.y = Mathf.Floor(transform.position.y / gridSize) * gridSize;
                }
                else
                {
                    positionSticked.y = transform.position.y;
                }

                // Floor rounds toward negative infinity. With gridSize 2, x = 3.7 gives
                // floor(1.85) * 2 = 2, and x = -0.5 gives floor(-0.25) * 2 = -2.
                positionSticked.x = Mathf.Floor(transform.position.x / gridSize) * gridSize;
                positionSticked.z = Mathf.Floor(transform.position.z / gridSize) * gridSize;
                transform.position = positionSticked;
            }
        }
    }
}
