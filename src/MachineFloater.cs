using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// MachineFloater allows a gameobject to apply a floating effect on it
    /// 
    /// To do so, we use a reference position that will be used to compare to current position while going
    /// up and down (using amplitude)
    /// 
    /// We also try to have the reference position as the position of a water surface raycasted
    /// </summary>
    public class MachineFloater : MonoBehaviour
    {
        public float amplitude;
        public float speed;
        public float updateWaterSurfaceInterval;
        public bool notOnWater;
        private bool goUp;
        private float originalSpeed;

        private Vector3 referencePosition;

        private WorldObjectAssociated worldObjectAsso;

        // Start is called before the first frame update
        void Start()
        {
            // Previews stop bobbing, but the water coroutine still starts.
            if(GetComponentInParent<ConstructibleGhost>() != null)
            {
                this.enabled = false;
            }

            originalSpeed = speed;
            // The current spawn height is the reference until a water raycast replaces it.
            referencePosition = transform.position;

            if(!notOnWater)
            {
                StartCoroutine(UpdateOnWaterSurface(updateWaterSurfaceInterval));
            }

            worldObjectAsso = GetComponent<WorldObjectAssociated>();
            if (worldObjectAsso == null)
            {
                worldObjectAsso = GetComponentInParent<WorldObjectAssociated>();
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (goUp)
            {
                transform.Translate(Vector3.up * Time.deltaTime * speed);
            }
            else
            {
                transform.Translate(Vector3.up * -1 * Time.deltaTime * speed);
            }

            // Reverses direction once outside plus or minus amplitude, so the motion bounces
            // between about reference ± amplitude.
            float diffWithRef = transform.position.y - referencePosition.y;
            if (diffWithRef > amplitude)
            {
                goUp = false;
            }
            else if (diffWithRef < amplitude * -1)
            {
                goUp = true;
            }
        }

        private IEnumerator UpdateOnWaterSurface(float timeRepeat)
        {
            while(true)
            {
                // Waits first, so the first water check comes after one interval.
                yield return new WaitForSeconds(timeRepeat);
                SetReferencePositionOnSurface();
            }
        }

        private void SetReferencePositionOnSurface()
        {
            Vector3 rayPoint = new Vector3(transform.position.x, transform.position.y + 5, transform.position.z);
            Vector3 rayDirection = Vector3.up * -1;
            // Cast from 5 above down up to 105, hitting only the water layer; with no hit the
            // reference stays.
            if (Physics.Raycast(new Ray(rayPoint, rayDirection), out RaycastHit hit, 105,
                   LayerMask.GetMask(new string[1] { GameConfig.layerWaterName })))
            {
                // Rests the reference 0.25 below the water surface.
                Vector3 adjustement = Vector3.up * -0.25f;
                referencePosition = hit.point + adjustement;

                if(worldObjectAsso != null && worldObjectAsso.GetWorldObject() != null)
                {
                    // The stored position follows the water surface reference, not the current bob
                    // height, so saves do not depend on the bob phase.
                    worldObjectAsso.GetWorldObject().SetPositionAndRotation(referencePosition, Quaternion.identity);
                }
            }
        }
    }
}
