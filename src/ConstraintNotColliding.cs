/*
 * Marks a build ghost as blocked while its trigger overlaps other objects, and draws highlight
 * boxes around those objects. On a ghost, Start copies the capsule or box of each child tagged as
 * a collision detector onto the root as a trigger, with a kinematic Rigidbody so trigger events
 * fire. On placed objects it deletes those detector children instead. OnTriggerEnter and
 * OnTriggerExit keep collidersTriggered and the respected flag in step. A coroutine prunes the
 * list every 0.1 s and rebuilds the highlights only when the list changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SpaceCraft
{
    public class ConstraintNotColliding : BuildConstraint
    {
        /// <summary>
        /// These three switches decide whether terrain, minable objects and water count as
        /// blocking. By default terrain does not block, while minables and water do.
        /// </summary>
        public bool collideWithTerrain = false;
        public bool collideWithMinables = true;
        public bool collideWithWater = true;
        private Material cantConstructMaterial;
        /// <summary>
        /// Colliders currently overlapping the ghost that passed the filters in OnTriggerEnter. The
        /// constraint is respected only while this list is empty.
        /// </summary>
        private List<Collider> collidersTriggered = new List<Collider>();
        /// <summary>
        /// Set on every change to the list, so the coroutine redraws the highlights only when
        /// needed.
        /// </summary>
        private bool collidersTriggeredHasChanged = false;
        private List<GameObject> highlightsCubes = new List<GameObject>();
        private void Start()
        {
            DestroyCollisionDetectorTriggerIfNotOnGhost();
            base.Start();
            cantConstructMaterial = Managers.GetManager<VisualsResourcesHandler>().GetGhostMaterialError();

            // Destroy in base.Start is deferred, so this check stops the rest of Start from
            // running on a non-ghost object.
            if (GetComponent<ConstructibleGhost>() == null)
            {
                return;
            }

            foreach (HomemadeTag homemadeTag in GetComponentsInChildren<HomemadeTag>())
            {
                if (homemadeTag.GetHomemadeTag() == DataConfig.HomemadeTag.ConstructibleCollisionDetector)
                {
                    BoxCollider currentCollider = homemadeTag.gameObject.GetComponentInChildren<BoxCollider>();
                    CapsuleCollider currentCapsuleCollider = homemadeTag.gameObject.GetComponentInChildren<CapsuleCollider>();

                    // A capsule is preferred when a detector has both shapes. The copy takes the
                    // detector's bounds centre and its radius and height.
                    if(currentCapsuleCollider != null)
                    {
                        CapsuleCollider capsuleCollider = gameObject.AddComponent<CapsuleCollider>();
                        capsuleCollider.isTrigger = true;
                        capsuleCollider.center = currentCapsuleCollider.bounds.center;
                        capsuleCollider.radius = currentCapsuleCollider.radius;
                        capsuleCollider.height = currentCapsuleCollider.height;
                    }
                    else if(currentCollider != null)
                    {
                        BoxCollider boxCol = gameObject.AddComponent<BoxCollider>();
                        boxCol.isTrigger = true;
                        // The box copy uses the detector's bounds size, so a rotated box becomes
                        // an axis-aligned box that encloses it.
                        boxCol.center = currentCollider.bounds.center;
                        boxCol.size = currentCollider.bounds.size;
                    }

                    // A kinematic Rigidbody lets the trigger report contacts with static colliders
                    // without physics moving the ghost. It is added only once, even when there are
                    // several detectors.
                    if(gameObject.GetComponent<Rigidbody>() == null) gameObject.AddComponent<Rigidbody>().isKinematic = true;
                }
            }
            StartCoroutine(HighlightOtherCollidingsCoroutine(0.1f));
        }

        private void OnTriggerEnter(Collider other)
        {
            // Sectors, their entry and exit volumes, environment and rendering volumes, and
            // achievement locations are skipped, so they never block building.
            if (other.gameObject.GetComponent<Sector>() != null) { return; }
            if (other.gameObject.GetComponent<SectorEnter>() != null) { return; }
            if (other.gameObject.GetComponent<SectorExit>() != null) { return; }
            if (other.gameObject.GetComponent<EnvironmentVolume>() != null) { return; }
            if (other.gameObject.GetComponent<Volume>() != null) { return; }
            if (other.gameObject.GetComponent<AchievementLocation>() != null) { return; }
            if (!collideWithTerrain && other.gameObject.GetComponent<Terrain>() != null) { return; }
            // Objects on the deconstruction, sector, ignore-raycast and panel layers are also
            // skipped.
            if (other.gameObject.layer == LayerMask.NameToLayer(GameConfig.layerDeconstructionName)) { return; }
            if (other.gameObject.layer == LayerMask.NameToLayer(GameConfig.layerSectorName)) { return; }
            if (other.gameObject.layer == LayerMask.NameToLayer(GameConfig.layerIgnoreRaycast)) { return; }
            if (other.gameObject.layer == LayerMask.NameToLayer(GameConfig.layerPanelName)) { return; }
            if (other.gameObject.GetComponent<HomemadeTag>() != null && other.gameObject.GetComponent<HomemadeTag>().GetHomemadeTag() == DataConfig.HomemadeTag.IgnoreCollisionForConstraintNotColling) { return; }
            if (!collideWithWater && other.gameObject.layer == LayerMask.NameToLayer(GameConfig.layerWaterName)) { return; }
            if (!collideWithMinables && other.gameObject.GetComponent<ActionMinable>() != null) { return; }

            collidersTriggered.Add(other);
            // Passing true marks the constraint as broken.
            SetIsTouching(true);
            collidersTriggeredHasChanged = true;
        }

        private void OnTriggerExit(Collider other)
        {
            // Only tracked colliders matter, so an exit from a filtered-out object leaves the flag
            // as it is.
            if (collidersTriggered.Contains(other))
            {
                collidersTriggered.Remove(other);
                // The constraint becomes respected again only when the last overlapping collider
                // has left.
                SetIsTouching((collidersTriggered.Count > 0));
                collidersTriggeredHasChanged = true;
            }
        }
        private void SetIsTouching(bool _isTouching)
        {
            isConstraintRespected = !_isTouching;
        }

        private void DestroyCollisionDetectorTriggerIfNotOnGhost()
        {
            if (GetComponent<ConstructibleGhost>() == null)
            {
                foreach (HomemadeTag homemadeTag in GetComponentsInChildren<HomemadeTag>())
                {
                    if (homemadeTag.GetHomemadeTag() == DataConfig.HomemadeTag.ConstructibleCollisionDetector)
                    {
                        Destroy(homemadeTag.gameObject);
                    }
                }
            }
        }

        private IEnumerator HighlightOtherCollidingsCoroutine(float timeRepeat)
        {
            while (true)
            {
                // Colliders destroyed or disabled while inside the trigger never send an exit event.
                if (collidersTriggered.RemoveAll(c => c == null || !c.enabled || !c.gameObject.activeInHierarchy) > 0)
                {
                    SetIsTouching((collidersTriggered.Count > 0));
                    collidersTriggeredHasChanged = true;
                }

                if (collidersTriggeredHasChanged)
                {
                    HighlightOtherCollidings();
                    collidersTriggeredHasChanged = false;
                }

                yield return new WaitForSeconds(timeRepeat);
            }
        }

        private void HighlightOtherCollidings()
        {
            // All previous boxes are destroyed and rebuilt from scratch on each refresh.
            for (int i = highlightsCubes.Count - 1; i > -1; i--)
            {
                Destroy(highlightsCubes[i]);
            }

            for (int i = 0; i < collidersTriggered.Count; i++)
            {
                // The check stops after index 10, so at most 11 colliders are highlighted.
                if (i > 10)
                {
                    break;
                }

                var otherCollider = collidersTriggered[i];
                if (otherCollider == null)
                {
                    continue;
                }

                GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                // The box covers the other object's child bounds. If those have zero size, it
                // falls back to the collider's own bounds, and it is scaled up by 10% so it shows
                // around the object.
                Bounds objectBounds = BoundsHelper.GetBoundsOfChildren(otherCollider.gameObject);

                if (objectBounds.size == Vector3.zero)
                {
                    objectBounds = otherCollider.bounds;
                }

                cube.transform.position = objectBounds.center;
                cube.transform.localScale = objectBounds.size * 1.1f;
                // The box's collider is removed so the box cannot trigger this constraint or block
                // aim raycasts.
                Destroy(cube.gameObject.GetComponent<Collider>());

                cube.GetComponent<MeshRenderer>().sharedMaterials = new Material[] { cantConstructMaterial };
                cube.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;
                if (!highlightsCubes.Contains(cube))
                {
                    highlightsCubes.Add(cube);
                }
            }
        }

        private void OnDestroy()
        {
            collidersTriggered.Clear();
            // Clearing the list first means the call only destroys the existing boxes and creates
            // none.
            HighlightOtherCollidings();
        }
    }
}
