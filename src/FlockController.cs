/*
 * Spawns, places and throttles a flock of FlockChild objects inside a box collider. Start discards
 * the controller on construction ghosts, creates a detached container for the children and fills
 * it from defaultAddFlockChild. A coroutine then measures the distance to the active player every
 * 1.75 seconds. From that it sets the state the children poll each frame: whether they move and
 * how many frames they skip. Farther children are deactivated entirely, and the getters at the end
 * hand children their speed, rotation and bounds values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class FlockController : MonoBehaviour
    {
        [Tooltip("Speed multiplier for children")]
        public float speedMultiplier = 1f;
        [Tooltip("Rotation speed multiplier for children")]
        public float rotationSpeedMultiplier = 1f;

        [Tooltip("Distance after which the children won't move")]
        public float distanceToDisableDefault = 40f;

        [Tooltip("Size of each child")]
        public float sizeOfChildren;
        [Tooltip("Size variation in percentage")]
        public float sizeVariation;

        [Tooltip("Area of the flock")]
        public BoxCollider areaCollider;

        /// <summary>
        /// framesToSkip reaches this upper limit at the disable distance.
        /// </summary>
        int maxFrameToSkip = 4;   
        [Tooltip("Automaticaly add flock children")]
        public List<GroupData> defaultAddFlockChild;
        public int numberAutoAdd;

        public bool destroyIfGhostFx;

        GameObject flockContainer;

        /// <summary>
        /// Static, so every controller shares the player fetched by whichever Start ran last.
        /// </summary>
        static PlayerMainController player;
        bool shouldUpdateFlock;
        int framesToSkip;

        void Start()
        {
            // Don't add flock to ghost
            if (GetComponentInParent<ConstructibleGhost>() != null)
            {
                Destroy(this);
                return;
            }
            else if (destroyIfGhostFx && GetComponentInParent<GhostFx>() != null)
            {
                Destroy(this);
                return;
            }

            CreateContainer();


            player = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            StartCoroutine(CheckDistanceAndViewFromPlayer(1.75f));

            foreach (GroupData _data in defaultAddFlockChild)
            {
                // Integer division splits numberAutoAdd evenly: 10 across 3 groups gives 3 each, 9
                // in total. An empty list skips the loop, so there is no division by zero.
                AddToFlock(_data.associatedGameObject, numberAutoAdd/defaultAddFlockChild.Count);
            }
        }


        void CreateContainer()
        {
            if(flockContainer != null)
            {
                return;
            }

            // The container starts at the controller's position and is then unparented, keeping
            // that world position, so children don't follow later moves, rotation or scale of the
            // controller.
            flockContainer = new GameObject("FlockContainer");
            flockContainer.transform.SetParent(gameObject.transform);
            flockContainer.transform.localPosition = new Vector3(0f, 0f, 0f);
            flockContainer.transform.SetParent(null);

            areaCollider.gameObject.layer = LayerMask.NameToLayer(GameConfig.layerIgnoreRaycast);
        }


        IEnumerator CheckDistanceAndViewFromPlayer(float timeRepeat)
        {
            while (true)
            {
                float _distanceToDisable = Performances.ReduceFloatAccordingToLevel(distanceToDisableDefault, 15);

                float _distanceFromPlayer = Vector3.Distance(transform.position, player.transform.position);

                shouldUpdateFlock = _distanceFromPlayer < _distanceToDisable;
                // With a disable distance of 40: at 30 the ratio is 0.75 and 3 frames are skipped;
                // at 22 the ratio is 0.55 and 2.2 rounds to 2; at 20 or closer nothing is skipped.
                float childSkipRatio =  Mathf.InverseLerp(0, _distanceToDisable, _distanceFromPlayer);
                framesToSkip = childSkipRatio > 0.5f ? Mathf.RoundToInt(maxFrameToSkip * childSkipRatio): 0;

                // Children stay active out to 2.5 times the disable distance, so with 40 they are
                // shown but frozen between 40 and 100.
                SetStatutsOfFlockChildren(_distanceFromPlayer < _distanceToDisable*2.5f);


                yield return new WaitForSeconds(timeRepeat);
            }
        }


        void SetStatutsOfFlockChildren(bool _enabled)
        {
            // Inactive children are included, so ones switched off earlier can be turned back on.
            foreach (FlockChild _flockObj in flockContainer.transform.GetComponentsInChildren<FlockChild>(true))
            {
                _flockObj.gameObject.SetActive(_enabled);
            }
        }


        public void AddToFlock(GameObject _flockChildPrefab, int _numOfFlockChildren)
        {
            CreateContainer();

            if (_flockChildPrefab.GetComponent<FlockChild>() == null)
            {
                ErrorsHandler.CriticalError("/!\\ Trying to add a Flock without FlockChild component", gameObject, true);
            }

            for (int i = 0; i < _numOfFlockChildren; i++)
            {
                GameObject go = Instantiate(_flockChildPrefab, flockContainer.transform);
                go.GetComponent<FlockChild>().SetFlockController(this);

                // Each axis is drawn from 0 up to the box's half-size, in the container's local
                // space.
                Vector3 randomPos = new Vector3(Random.Range(0, areaCollider.bounds.extents.x), Random.Range(0, areaCollider.bounds.extents.y), Random.Range(0, areaCollider.bounds.extents.z));
                go.transform.localPosition = randomPos;

                // sizeVariation is added as an absolute amount: size 1 with variation 0.2 gives a
                // uniform scale between 0.8 and 1.2.
                float size = sizeOfChildren + Random.Range(sizeVariation * -1, sizeVariation);
                go.transform.localScale = new Vector3(size, size, size);
            }
        }


        public void RemoveFromFlock(GameObject _flockChildPrefab, int _numOfFlockChildren)
        {
            FlockChild _flockChild = _flockChildPrefab.GetComponent<FlockChild>();

            if (_flockChild == null)
            {
                ErrorsHandler.CriticalError("/!\\ Trying to remove a Flock without FlockChild component", gameObject, true);
            }

            Group _group = _flockChild.GetFlockGroup();

            // Only active children are collected, and they are matched by the group of the given
            // prefab.
            List<FlockChild> _flockChildren = new List<FlockChild>(flockContainer.transform.GetComponentsInChildren<FlockChild>());

            int removedFlock = 0;
            for (int i = _flockChildren.Count - 1; i > -1; i--)
            {
                FlockChild _flockObj = _flockChildren[i];
                if (_flockObj.GetFlockGroup() == _group)
                {
                    Destroy(_flockObj.gameObject);
                    removedFlock++;

                    // The loop walks from the end. With a count of zero or less, the first match
                    // is still removed before this check ends the loop.
                    if (removedFlock >= _numOfFlockChildren)
                    {
                        break;
                    }
                }
            }
        }

        public float GetRotationSpeedMultiplier() { return rotationSpeedMultiplier; }
        public Bounds GetAreaBounds() { return areaCollider.bounds; }
        public bool GetShoudUpdateFlockChildren() { return shouldUpdateFlock; }
        public int GetFramesToSkip() { return framesToSkip; }
        public float GetSpeedMultiplier() { return speedMultiplier; }



        private void OnDestroy()
        {
            // The container has no parent, so it has to be destroyed explicitly together with the
            // controller.
            Destroy(flockContainer);
        }    
    }
}
