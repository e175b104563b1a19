/*
 * Places a pointer marker over each world object in a list while this object is hovered, and
 * removes the markers on hover out. Each marker sits on the first surface found straight below a
 * point 25 units above the target. If none is found, it floats 5 units above the target. Spawned
 * markers are tracked in activePointers so DestroyPointersOnWorldObjects can remove them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{

    public class ActionnablePointWorldObjects : Actionnable
    {
        /// <summary>
        /// Markers spawned by the last hover. Destroy and Clear empty it together.
        /// </summary>
        private List<GameObject> activePointers = new List<GameObject>();
        private List<WorldObject> worldObjectsToPointAt;
        /// <summary>
        /// Prefab cloned once per target. It must be set before the first hover.
        /// </summary>
        private GameObject pointerObject;

        public override void OnHover()
        {
            ShowPointerOnWorldObjects();
        }

        public override void OnHoverOut()
        {
            DestroyPointersOnWorldObjects();
        }

        public void SetPointerGameObject(GameObject _gameObject)
        {
            pointerObject = _gameObject;
        }

        public void SetWorldObjectsToPoint(List<WorldObject> _worldObjectsToPoint)
        {
            worldObjectsToPointAt = _worldObjectsToPoint;
        }

        private void ShowPointerOnWorldObjects()
        {
            if (worldObjectsToPointAt == null) { return; }
            // Inverted mask, so the ray hits every layer except those named in
            // commonIgnoredAndWater.
            int layer_mask = ~LayerMask.GetMask(GameConfig.commonIgnoredAndWater);
            foreach (WorldObject wo in worldObjectsToPointAt)
            {
                if (wo.GetGameObject() == null) { continue; }
                Vector3 standardPosition = wo.GetGameObject().transform.position;
                RaycastHit hit;
                // Casts down from 25 units above the target, 100 units long. It finds surfaces
                // between 25 above and 75 below the target's position.
                if (Physics.Raycast(new Ray(standardPosition + new Vector3(0, 25, 0), Vector3.up * -1), out hit, 100f, layer_mask))
                {
                    // Placed at the hit point with identity rotation.
                    activePointers.Add(Instantiate(pointerObject, hit.point, Unity.Mathematics.quaternion.identity));
                }
                else
                {
                    // When nothing is hit, the marker floats 5 units above the target instead.
                    activePointers.Add(Instantiate(pointerObject, standardPosition + new Vector3(0, 5, 0), Unity.Mathematics.quaternion.identity));
                }
            }
        }

        public void DestroyPointersOnWorldObjects()
        {
            foreach (GameObject go in activePointers) { Destroy(go); }
            // Cleared after destroying, so the next hover starts with an empty list.
            activePointers.Clear();
        }
    }
}
