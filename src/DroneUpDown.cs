/*
 * Makes an object bob up and down around a reference height that follows the floor beneath it.
 * Each frame, Update moves it vertically at amplituedChangeSpeed times a speed multiplier,
 * reverses direction once it drifts more than amplitude from the reference y, then calls
 * UpdateReferencePosition. That method casts a ray straight down and moves the reference to
 * heighFromFloor above the hit point when the floor is too far or too close.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace SpaceCraft
{
    public class DroneUpDown : MonoBehaviour
    {

        [Tooltip("Just add a gameobject behind the drone and use it")]
        public GameObject raycastStart;
        public float amplituedChangeSpeed;
        public float amplitude;

        [Tooltip("Specify the heigh the drone should be when pointing to the floor")]
        public float heighFromFloor;
        [Tooltip("If the drone is above this height, it will repoint the floor")]
        public float maxHeighFromFloor;
        [Tooltip("If the drone is under this height, it will repoint the floor")]
        public float minHeighFromFloor;


        private bool goUp;
        private Vector3 referencePosition;
        private LayerMask ignoredLayerMasks;
        private float amplitudeSpeedModificator = 1f;

        // Start is called before the first frame update
        void Start()
        {
            referencePosition = transform.position;
            // The mask is inverted, so the raycast hits every layer except the named ones.
            ignoredLayerMasks = ~LayerMask.GetMask(GameConfig.commonIgnoredLayers);
        }

        // Update is called once per frame
        void Update()
        {
            if(goUp) {
                transform.Translate(Vector3.up * Time.deltaTime * amplituedChangeSpeed * amplitudeSpeedModificator, Space.World);
            } else {
                transform.Translate(Vector3.up * (-1.0f) * Time.deltaTime * amplituedChangeSpeed * amplitudeSpeedModificator, Space.World);
            }

            // With amplitude 0.5 and reference y 10, reaching y 10.6 gives offset 0.6, so the
            // motion turns downward from the next frame.
            float heightOffset = transform.position.y - referencePosition.y;
            if(heightOffset > amplitude) {
                goUp = false;
            } else if(heightOffset < amplitude * (-1.0f)) {
                goUp = true;
            }

            UpdateReferencePosition();
        }

        IEnumerator UpdateReferencePositionCoroutine(float timeRepeat) {
            while(true) {
                UpdateReferencePosition();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        void UpdateReferencePosition() {
            // Distance is measured from raycastStart, capped at 500; with no hit, multiplier and
            // reference stay as they were.
            if(Physics.Raycast(new Ray(raycastStart.transform.position, Vector3.up * (-1.0f)), out RaycastHit hit, 500f, ignoredLayerMasks)) {
                // Reset on every hit, so the 9x speed lasts only while the floor stays closer than
                // minHeighFromFloor.
                amplitudeSpeedModificator = 1.0f;
                if(hit.distance > maxHeighFromFloor) {
                    // to reach floor more quickly
                    referencePosition = hit.point + Vector3.up * heighFromFloor;
                }
                if (hit.distance < minHeighFromFloor) {
                    amplitudeSpeedModificator = 9.0f;
                    // to reach floor more quickly
                    referencePosition = hit.point + Vector3.up * heighFromFloor;
                }
            }
        }
    }
}
