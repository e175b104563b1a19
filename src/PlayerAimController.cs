/*
 * Picks what the player is aiming at by casting a ray from the centre of the camera view, and
 * tells the hit Actionnable components when hover starts and ends. Update rebuilds the ray every
 * frame, while the UpdateRay coroutine casts it every 0.05 s, but only while PlayerCanAct allows
 * movement. The PlayerMultitool state chooses the layer mask and the range. A counter cycling from
 * 0 to 16 makes one cast in every 17 ignore water. Other components read the current targets
 * through GetAimedActionnables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerAimController : MonoBehaviour
    {
        private Camera camera;
        private List<Actionnable> aimedActionnables;
        private List<Actionnable> lastAimedActionnables;
        private Collider lastAimedCollider;
        private float distanceHitLimit;
        private Vector2 mousePosition;
        private Ray aimingRay;
        private int layerMask;
        private PlayerMultitool playerMultitool;
        private PlayerCanAct playerCanAct;
        private DataConfig.MultiToolState previousMultitoolState;

        private Vector2 centerMousePosition;
        /// <summary>
        /// Cycles through 0 to 16. At 0 the cast ignores water, so one cast in seventeen (about
        /// every 0.85 s) looks past it.
        /// </summary>
        private int counterRays = 0;
        /// <summary>
        /// Set when a water-ignoring cast finds an Actionnable. While it is true, every cast
        /// ignores water, so that target stays aimed.
        /// </summary>
        private bool hasActionnableAfterWater;

        private void Start()
        {
            camera = gameObject.GetComponentInChildren<Camera>();
            playerMultitool = GetComponent<PlayerMultitool>();
            playerCanAct = GetComponent<PlayerCanAct>();
            previousMultitoolState = playerMultitool.GetState();
            lastAimedActionnables = new List<Actionnable>();
            if (camera == null)
            {
                enabled = false;
            }

            StartCoroutine(UpdateRay(0.05f));
        }

        private IEnumerator UpdateRay(float timeRepeat)
        {
            while (true)
            {
                if (playerCanAct.GetCanMove())
                {
                    counterRays++;
                    if (counterRays > 16) counterRays = 0;

                    Debug.DrawRay(aimingRay.origin, aimingRay.direction * 10, Color.yellow);
                    HandleAiming();
                }

                yield return new UnityEngine.WaitForSeconds(timeRepeat);
            }
        }

        private void Update()
        {
            // Viewport point (0.5, 0.5) is the screen centre, so the ray follows the camera rather
            // than mousePosition.
            aimingRay = camera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        }

        public List<Actionnable> GetAimedActionnables()
        {
            return aimedActionnables;
        }

        public void InputOnMousePosition(Vector2 value)
        {
            mousePosition = value;
        }

        public void SaveCenterPositionValue()
        {
            centerMousePosition = mousePosition;
        }

        public void SetMouseToCenter()
        {
            mousePosition = centerMousePosition;
        }

        public Ray GetAimRay()
        {
            return aimingRay;
        }

        private void HandleAiming()
        {
            SetLayerMaskAndDistance();

            if (Physics.Raycast(aimingRay, out RaycastHit hit, distanceHitLimit, layerMask))
            {
                // le outline reste si on alterne pendant le meme rayon avec l'eau ou le fond
                if (previousMultitoolState != playerMultitool.GetState()) lastAimedCollider = null;
                previousMultitoolState = playerMultitool.GetState();
                // The collider was already handled by the last remembered cast, so the current
                // hover is kept and nothing else runs.
                if (hit.collider == lastAimedCollider) return;

                //seulement le coup d'avant c'est le bon rayon
                lastAimedCollider = counterRays == 0 ? lastAimedCollider : hit.collider;
                // Every Actionnable on the hit object is collected, and all of them hover
                // together.
                var newAim = new List<Actionnable>( hit.transform.GetComponents<Actionnable>());
                // A hit without any Actionnable ends hover on the previous target, clears the aim
                // and leaves the look-past-water mode.
                if (newAim.Count == 0)
                {
                    SetHoverOut(lastAimedActionnables);
                    aimedActionnables = new List<Actionnable>();
                    hasActionnableAfterWater = false;
                    return;
                }

                if (newAim.Count > 0)
                {
                    SetHoverOut(lastAimedActionnables);
                    SetOnHover(newAim);
                    aimedActionnables = newAim;
                    lastAimedActionnables = newAim;
                    // Only the water-ignoring cast turns the mode on; regular casts leave it
                    // unchanged.
                    if (counterRays == 0) hasActionnableAfterWater = true;
                }
            }
            else
            {
                // On the water-ignoring cast, a miss keeps a target whose first Actionnable is an
                // ActionDrink, instead of dropping it for that one ray.
                if (counterRays == 0 && lastAimedActionnables.Count > 0)
                {
                    if (lastAimedActionnables[0] is ActionDrink) return;
                }

                // lastAimedCollider also marks that something is hovered, so hover-out runs once
                // per lost target.
                if (lastAimedCollider != null)
                {
                    SetHoverOut(lastAimedActionnables);
                    aimedActionnables = new List<Actionnable>();
                    lastAimedCollider = null;
                }
            }
        }

        private void SetLayerMaskAndDistance()
        {
            // Deconstruct mode hits only the deconstruction layer, out to 10 units. Other modes
            // hit every layer except the common ignored ones, out to 3.5 units.
            if (playerMultitool.GetState() == DataConfig.MultiToolState.Deconstruct)
            {
                layerMask = LayerMask.GetMask(GameConfig.layerDeconstructionName);
                distanceHitLimit = 10f;
            }
            else
            {
                layerMask = ~LayerMask.GetMask(GameConfig.commonIgnoredLayers);
                distanceHitLimit = 3.5f;
                if (counterRays == 0 || hasActionnableAfterWater)
                {
                    layerMask = ~LayerMask.GetMask(GameConfig.commonIgnoredAndWater);
                }
            }
        }

        private void SetOnHover(List<Actionnable> _actionnables)
        {
            foreach (Actionnable actionnable in _actionnables)
            {
                actionnable.OnHover();
            }
        }

        private void SetHoverOut(List<Actionnable> _actionnables)
        {
            foreach (Actionnable actionnable in _actionnables)
            {
                // Skips entries whose component was destroyed since it was aimed, because Unity
                // reports destroyed objects as null.
                if (actionnable != null)
                {
                    actionnable.OnHoverOut();
                }
            }
        }
    }
}
