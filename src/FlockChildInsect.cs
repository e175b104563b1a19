/*
 * Drives one flying insect of a flock. Start randomises its speed and pushes an animation speed to
 * the Animator, and without a FlockController it freezes the insect mid-flight as a prop. Each
 * update it drifts at random while inside the area box, and outside the box it turns six times
 * faster toward a random point inside. It can also land on a surface below and later take off
 * again, switching the idle animation flag each time.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class FlockChildInsect : FlockChild
    {
        public float speed;
        public float rotationSpeed = 1f;
        public bool shouldLand = true;
        public string animParamIdle;
        public string animParamSpeedMultiplier;

        bool isTurning;
        bool isOnFloor;
        bool wasTurning;

        /// <summary>
        /// World-space point inside the area box that the insect steers toward while outside it.
        /// </summary>
        Vector3 targetInCollider;

        /// <summary>
        /// Static and rebuilt on each Start: the complement of the common ignored layers, so the
        /// landing raycast hits every other layer.
        /// </summary>
        static LayerMask ignoredLayerMasks;

        Animator animator;
        float animationSpeed;

        void Start()
        {
            base.Start();

            if(flockController == null)
            {
                // With no controller, the Fly clip is held at 60 percent of its length with
                // playback speed zero.
                Animator anim = GetComponentInChildren<Animator>();
                anim.speed = 0f;
                anim.Play("Fly", 0, 0.6f);
                return;
            }

            targetInCollider = BoundsHelper.RandomPointInBounds(flockController.GetAreaBounds());

            ignoredLayerMasks = ~(LayerMask.GetMask(GameConfig.commonIgnoredLayers));

            float variationSpeed = UnityEngine.Random.Range(0f, 33f);

            // Varies speed by up to 33 percent either way with equal odds: speed 2 with a roll of
            // 20 becomes 2.4 or 1.6.
            speed += UnityEngine.Random.Range(0f, 1f) >= 0.5 ? speed * variationSpeed / 100f : speed * variationSpeed / 100f * -1;

            animator = GetComponentInChildren<Animator>();
            // This is taken before the controller multiplier below, so the flap rate follows only
            // the insect's own speed.
            animationSpeed = speed * 2;
            SetAnimationSpeed();

            if (animParamSpeedMultiplier != "")
            {
                animator.SetFloat(animParamSpeedMultiplier, animationSpeed);
            }
          
            speed *= flockController.GetSpeedMultiplier();
            rotationSpeed *= flockController.GetRotationSpeedMultiplier();

            animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;

            SetInitialValues();
        }



        void OnEnable()
        {
            // OnEnable also runs before Start, while animator is still null, which is why
            // SetAnimationSpeed checks it; later re-enables by the controller apply the parameter
            // again.
            SetAnimationSpeed();
        }


        void Update()
        {
            UpdatePosition();
        }


        void SetInitialValues()
        {
            transform.rotation = UnityEngine.Random.rotation;
            animator.SetBool(animParamIdle, false);
        }


        void SetAnimationSpeed()
        {
            if (animParamSpeedMultiplier != "" && animator != null)
            {
                animator.SetFloat(animParamSpeedMultiplier, animationSpeed);
            }
        }


        public void UpdatePosition()
        {
            if (flockController == null)
            {
                return;
            }

            if(!flockController.GetShoudUpdateFlockChildren())
            {
                return;
            }

            // With 2 frames to skip, the insect updates every third frame, and turning and
            // movement are multiplied by 3 to keep pace.
            int framesSkipped = flockController.GetFramesToSkip() + 1;

            if ((Time.frameCount % framesSkipped) != 0)
            {
                return;
            }

            isTurning = !flockController.GetAreaBounds().Contains(transform.position);


            float _rotationSpeed = isTurning  ? rotationSpeed * 6 : rotationSpeed;

            // Picks a fresh target on the first update back inside the box, so the next exit
            // steers somewhere new.
            if (!isTurning && wasTurning)
            {
                targetInCollider = BoundsHelper.RandomPointInBounds(flockController.GetAreaBounds());
            }

            wasTurning = isTurning;

            // Can land on floor
            if (shouldLand && !isOnFloor && framesSkipped == 1 && RandomPercentChance(10))
            {
                Vector3 rayOrigin = gameObject.transform.position;
                Vector3 rayDirection = Vector3.up * -1;
                if (Physics.Raycast(new Ray(rayOrigin, rayDirection), out RaycastHit hit, 0.25f, ignoredLayerMasks))
                {
                    // An insect carrying PlayerMainController leaves the whole update here without
                    // moving.
                    if(gameObject.GetComponent<PlayerMainController>() != null)
                    {
                        return;
                    }

                    gameObject.transform.position = hit.point;

                    float randomRotation = UnityEngine.Random.value * 360f;
                    Quaternion upRotation = Quaternion.Euler(0, 0, randomRotation);
                    // Looks along the hit normal, spins at random around it, then tilts 90 degrees
                    // about X, so the insect's local up lies on the normal.
                    Quaternion rotation = Quaternion.LookRotation(hit.normal) * (upRotation * Quaternion.Euler(90, 0, 0));
                    gameObject.transform.rotation = rotation;

                    isOnFloor = true;
                    animator.SetBool(animParamIdle, true);
                }
            }
            // Can fly
            else if (isOnFloor && RandomPercentChance(0.5f))
            {
                isOnFloor = false;
                animator.SetBool(animParamIdle, false);
            }

            // Move
            if (!isOnFloor)
            {
                if (isTurning)
                {
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetInCollider - transform.position), _rotationSpeed * framesSkipped * Time.deltaTime);
                }
                else if (RandomPercentChance(30))
                {
                    // insideUnitCircle has zero z, so this random heading lies in the XY plane,
                    // blended at 1.5 times the normal rate.
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation((Vector3)(UnityEngine.Random.insideUnitCircle * 5)), _rotationSpeed * framesSkipped * 1.5f * Time.deltaTime);
                }

                transform.Translate(0f, 0f, Time.deltaTime * speed * framesSkipped);
            }
        }
    }
}
