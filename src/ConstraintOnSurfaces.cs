/*
 * Places the ghost where the aim ray hits within 30 units, ignoring common ignored layers. It can
 * tilt the ghost to the surface normal. When allowed tags are listed, it is respected only on
 * surfaces carrying one of those tags. A miss marks it not respected.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class ConstraintOnSurfaces : BuildConstraint
    {
        public List<DataConfig.HomemadeTag> allowedTaggedSurfaces;
        public bool rotateWithRaycastNormal;
        private PlayerAimController playerAimController;
        private Vector3 positionSticked;
        private GameObject previousGameObjectAimed;
        private int layerMask;
        private Vector3 previousHitPoint;
        private int distanceHitLimit = 30;

        private void Start()
        {
            // The mask is inverted, so the raycast hits every layer except the commonly ignored
            // ones.
            layerMask = ~LayerMask.GetMask(GameConfig.commonIgnoredLayers);
            base.Start();
        }

        private void LateUpdate()
        {
            if (playerAimController == null)
            {
                playerAimController = gameObject.GetComponent<ConstructibleGhost>().GetPlayerAimController();
            }

            if (playerAimController != null)
            {
                Ray aimRay = playerAimController.GetAimRay();
                RaycastHit hit;
                var isConstraitRespectedTemp = false;

                if (Physics.Raycast(aimRay, out hit, distanceHitLimit, layerMask))
                {
                    isConstraitRespectedTemp = true;
                    transform.localPosition = hit.point;
                    // The orientation is only recomputed when the hit moved more than 0.2 units,
                    // so small aim changes do not re-orient the ghost.
                    if (rotateWithRaycastNormal && Vector3.Distance(previousHitPoint, hit.point) > 0.2f)
                    {
                        // LookRotation points the forward axis along the normal, and the 90 degree
                        // X turn then maps the local up axis onto the normal.
                        Quaternion newRotation = Quaternion.LookRotation(hit.normal) * Quaternion.Euler(90, 0, 0);
                        transform.rotation = newRotation;
                    }
                    previousHitPoint = hit.point;

                    var newGameObjectAimed = hit.transform.gameObject;
                    if (newGameObjectAimed == previousGameObjectAimed)
                    {
                        // Returning here skips the assignment below, so the respected flag keeps
                        // its last value.
                        return;
                    }

                    // A null or empty tag list accepts any surface that was hit. Otherwise the hit
                    // collider's object must carry a matching HomemadeTag.
                    if (allowedTaggedSurfaces != null && allowedTaggedSurfaces.Count > 0)
                    {
                        isConstraitRespectedTemp = false;
                        var objectHomemadeTag = hit.collider.gameObject.GetComponent<HomemadeTag>();
                        if (objectHomemadeTag != null)
                        {
                            foreach (var tag in allowedTaggedSurfaces)
                            {
                                if (objectHomemadeTag.GetHomemadeTag() == tag)
                                {
                                    isConstraitRespectedTemp = true;
                                }
                            }
                        }
                    }
                }

                isConstraintRespected = isConstraitRespectedTemp;
            }
        }
    }
}
