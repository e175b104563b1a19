/*
 * Checks every 0.2 seconds what is under the player. A ray cast from the player's position sets
 * whether it is grounded and whether it stands on a Terrain. On grounded, non-terrain ground, a
 * short second cast sorts the surface into metal, rocks or wood by the hit objects' material
 * names. The results are only stored and read through getters. A pass is skipped when the position
 * has not changed since the last one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerGroundRelation : MonoBehaviour
    {
        /// <summary>
        /// Starts as grounded, before any ray cast has run.
        /// </summary>
        private bool isGrounded = true;
        private bool isOnTerrain;
        private bool isOnMetal;
        private bool isOnRocks;
        private bool isOnWood;

        /// <summary>
        /// A first hit closer than this distance counts as grounded.
        /// </summary>
        private float consideredGroundedDistance = 0.85f;
        private float groundDistance;
        private Vector3 groundHit;

        private Vector3 previousPosition;

        // Start is called before the first frame update
        private void Start()
        {
            StartCoroutine(UpdateGroundRelationCoroutine(0.2f));
        }

        private IEnumerator UpdateGroundRelationCoroutine(float timeRepeat)
        {
            while (true)
            {
                UpdateGroundRelation();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        private void UpdateGroundRelation()
        {
            // When the player has not moved, the flags from the last pass are kept.
            if (this.gameObject.transform.position == previousPosition)
            {
                return;
            }
            this.previousPosition = this.gameObject.transform.position;
            Ray ray = new Ray(transform.position, new Vector3(transform.position.x, transform.position.y - 10000, transform.position.z));
            Debug.DrawRay(ray.origin, ray.direction * 10, Color.blue);
            // The cast has no length limit; if nothing is hit, the grounded, terrain, distance and
            // hit point values keep their previous values.
            if (Physics.Raycast(ray, out RaycastHit hit))
            {
                isGrounded = hit.distance < consideredGroundedDistance;
                isOnTerrain = hit.collider.gameObject.GetComponent<Terrain>() != null;
                groundDistance = hit.distance;
                groundHit = hit.point;
            }

            // The surface flags are cleared on every pass and set again only for grounded,
            // non-terrain ground.
            isOnMetal = false;
            isOnRocks = false;
            isOnWood = false;
            if (!isGrounded || isOnTerrain)
            {
                return;
            }

            // A 0.25-unit cast along the same ray; the first hit that matches a material ends the
            // loop, and for each hit metal is tested before rocks and rocks before wood.
            List<RaycastHit> hits = new List<RaycastHit>(Physics.RaycastAll(ray, 0.25f));
            foreach (var hitInfo in hits)
            {
                if (HasStringInMaterialName(hitInfo.collider.gameObject, "Wall_Atlas_"))
                {
                    isOnMetal = true;
                    break;
                }

                if (HasStringInMaterialName(hitInfo.collider.gameObject, "Material_"))
                {
                    isOnRocks = true;
                    break;
                }

                if (HasStringInMaterialName(hitInfo.collider.gameObject, "Wood"))
                {
                    isOnWood = true;
                    break;
                }
            }
        }

        public bool GetIsGrounded()
        {
            return isGrounded;
        }

        public bool GetIsOnTerrain()
        {
            return isOnTerrain;
        }

        public bool GetIsOnMetal()
        {
            return isOnMetal;
        }

        public bool GetIsOnWood()
        {
            return isOnWood;
        }

        public bool GetIsOnRocks()
        {
            return isOnRocks;
        }

        public float GetGroundDistance()
        {
            return groundDistance;
        }

        public Vector3 GetGroundHit()
        {
            return groundHit;
        }

        private bool HasStringInMaterialName(GameObject gameObject, string stringToFindInMaterialName)
        {
            // Only the first MeshRenderer on the object or its children is checked; empty material
            // slots are skipped, and the name match is a case-sensitive substring test.
            var meshRenderer = gameObject.GetComponentInChildren<MeshRenderer>();
            if (meshRenderer == null)
            {
                return false;
            }

            for (int i = 0; i < meshRenderer.sharedMaterials.Length; i++)
            {
                if (meshRenderer.sharedMaterials[i] == null)
                {
                    continue;
                }

                if (meshRenderer.sharedMaterials[i].name.Contains(stringToFindInMaterialName))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
