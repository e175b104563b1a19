/*
 * Drives one ground creature of a flock. Start drops it onto the floor somewhere in the area box.
 * After that it switches at random between idling, firing idle triggers and walking forward, and
 * it snaps back to the floor as it goes. FlockController decides whether it updates and how many
 * frames it skips. When updates stop, the Animator is switched off and a creature outside the box
 * is put back inside. Without a controller it is frozen in the Idle clip as a prop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{

    public class FlockChildWalking : FlockChild
    {
        public float speed;
        public List<string> animParamIdleAnimations;
        public string animParamWalking;
        [Tooltip("Will raycast and position the object every X frame when walking")]
        public int setOnFloorEveryXFrame;
        public bool canWalk = true;

        /// <summary>
        /// Shared by every walker and rebuilt on each Start: every layer except the common ignored
        /// ones and water.
        /// </summary>
        static LayerMask ignoredLayerMasks;

        Animator animator;

        bool isOutOfBounds;
        bool isWalking;

        int walkedFrames;

        bool previousStateWasEnabled;

        /// <summary>
        /// Cached once in Start, so later moves of the area collider are not picked up.
        /// </summary>
        Bounds areaBounds;

        bool wasSetOnFloor;
        int setOnFloorAttempts;

        void Start()
        {
            base.Start();

            animator = GetComponentInChildren<Animator>();

            if (flockController == null)
            {
                animator.speed = 0f;
                animator.Play("Idle", 0, 0.1f);
                return;
            }

            ignoredLayerMasks = ~(LayerMask.GetMask(GameConfig.commonIgnoredAndWater));

            areaBounds = flockController.GetAreaBounds();

            float variationSpeed = UnityEngine.Random.Range(0f, 33f);

            speed += UnityEngine.Random.Range(0f, 1f) >= 0.5 ? speed * variationSpeed / 100f : speed * variationSpeed / 100f * -1;

            speed *= flockController.GetSpeedMultiplier();

            animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;

            PlaceRandomlyInBounds();
        }


        void Update()
        {    
            UpdatePosition();
        }


        public void UpdatePosition()
        {
            if (flockController == null)
            {
                return;
            }

            if (!flockController.GetShoudUpdateFlockChildren())
            {
                // previousStateWasEnabled makes this shutdown run once per switch from updating to
                // not updating, not every frame.
                if(previousStateWasEnabled)
                {

                    isWalking = false;
                    animator.enabled = false;
                    animator.SetBool(animParamWalking, false);
                    previousStateWasEnabled = false;
                 
                    if(!areaBounds.Contains(transform.position))
                    {
                        PlaceRandomlyInBounds();
                    }
                }
                return;
            }

            previousStateWasEnabled = true;

            int framesSkipped = flockController.GetFramesToSkip() + 1;

            if ((Time.frameCount % framesSkipped) != 0)
            {
                return;
            }

            // Turned back on at every update that is not skipped, which undoes the shutdown above.
            animator.enabled = true;

            isOutOfBounds = !areaBounds.Contains(transform.position);


            SetWalkingAndAnimationStatus(framesSkipped);

        }


        void SetWalkingAndAnimationStatus(int _framesSkipped)
        {
            // Get on floor at the beginning
            if (!wasSetOnFloor && setOnFloorAttempts < 20 && RandomPercentChance(5))
            {
                SetOnFloor(true, true);
            }

            // Start walking from idle
            if (canWalk && !isOutOfBounds && !isWalking && _framesSkipped < 3 && RandomPercentChance(0.1f))
            {
                isWalking = true;
                animator.SetBool(animParamWalking, true);
            }
            // Stop walking from walking state
            if (isOutOfBounds || ( isWalking && RandomPercentChance(1f)))
            {
                isWalking = false;

                animator.SetBool(animParamWalking, false);

                SetAnimation(GetRandomIdleAnimation());

                walkedFrames = 0;

                SetOnFloor(false, false);
            }

            // Move
            if (isWalking)
            {
                transform.Translate(0f, 0f, Time.deltaTime * speed * _framesSkipped);
                walkedFrames++;

                // walkedFrames counts walking updates, not rendered frames, and
                // setOnFloorEveryXFrame must be above zero for this modulo.
                if (walkedFrames % setOnFloorEveryXFrame == 0)
                {
                    walkedFrames = 0;
                    SetOnFloor(false, false);
                    return;
                }
            }

            // Try play random idle animation
            else if (RandomPercentChance(0.1f))
            {
                SetAnimation(GetRandomIdleAnimation());
            }


        }

        void SetAnimation(string animationName)
        {
            animator.SetTrigger(animationName);
        }


        void SetOnFloor( bool _randomRotation = true, bool _increaseRayStartUp = false)
        {
            // Subtracting a downward offset puts the ray start 0.25 units above the creature.
            Vector3 rayOrigin = gameObject.transform.position - (Vector3.up * (-0.25f));
            if (_increaseRayStartUp)
            {
                // The negated count is divided as an integer, so the start rises one unit per four
                // earlier attempts: 9 attempts raise it 2 units, 3 attempts not at all.
                rayOrigin -= Vector3.up * (-setOnFloorAttempts/4);
            }

            Vector3 rayDirection = Vector3.down;

            // Casts up to 25 units down. On a miss nothing moves, but the attempt is still counted
            // below.
            if (Physics.Raycast(new Ray(rayOrigin, rayDirection), out RaycastHit hit, 25f, ignoredLayerMasks))
            {
                if (gameObject.GetComponent<PlayerMainController>() != null)
                {
                    return;
                }

                gameObject.transform.position = hit.point;

                float randomRotation = _randomRotation ? UnityEngine.Random.value * 360f : 0f;
                Quaternion upRotation = Quaternion.Euler(0, 0, randomRotation);
                Quaternion rotation = Quaternion.LookRotation(hit.normal) * (upRotation * Quaternion.Euler(90, 0, 0));

                gameObject.transform.rotation = rotation;

                wasSetOnFloor = true;
            }

            // This counts every call, hit or miss, including the snaps made while walking.
            setOnFloorAttempts++;
        }


        string GetRandomIdleAnimation()
        {
            // Random.Range with int arguments excludes the upper bound, so each entry is equally
            // likely; the list must not be empty.
            return animParamIdleAnimations[UnityEngine.Random.Range(0, animParamIdleAnimations.Count)];
        }


        void PlaceRandomlyInBounds()
        {
            Vector3 extends = areaBounds.extents;
            // Each axis gets an offset of up to the box's half-size either way, applied as a local
            // position around the parent container's origin.
            Vector3 randomPos = new Vector3(UnityEngine.Random.Range(-extends.x, extends.x), UnityEngine.Random.Range(-extends.y, extends.y), UnityEngine.Random.Range(-extends.z, extends.z));

            transform.localPosition = randomPos;

            SetOnFloor();
        }
    }
}
