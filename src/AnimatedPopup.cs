using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SpaceCraft
{
    /// <summary>
    /// Slides to targetPosition, stays there for stayTime seconds, then slides back and disables
    /// itself.
    /// </summary>
    public class AnimatedPopup : MonoBehaviour
    {
        public Vector2 targetPosition;
        public float animationSpeed;
        public float stayTime;
        private Vector2 originalPosition;
        private bool isGoingToOrigin;

        private float timeReachedTargetPosition;
        private RectTransform rectTransform;

        void Start()
        {

            rectTransform = GetComponent<RectTransform>();
            // The start position is captured once here, and the return trip heads back to it.
            originalPosition = rectTransform.anchoredPosition;

            // disable the script initially
            enabled = false;
        }

        void Update()
        {
            // target reached and not yet going back
            if (rectTransform.anchoredPosition == targetPosition && !isGoingToOrigin)
            {
                // A zero value means the arrival time has not been recorded yet.
                if (timeReachedTargetPosition == 0)
                {
                    timeReachedTargetPosition = Time.time;
                }

                if (Time.time > timeReachedTargetPosition + stayTime)
                {
                    isGoingToOrigin = true;
                }

                return;
            }
            // all finished reset inital states
            else if (rectTransform.anchoredPosition == originalPosition && isGoingToOrigin)
            {
                enabled = false;
                isGoingToOrigin = false;
                timeReachedTargetPosition = 0;
                return;
            }

            // Calculate the distance to move in this frame
            float step = animationSpeed * Time.deltaTime;

            // Define the target position based on the direction
            Vector2 currentTargetPosition = isGoingToOrigin ? originalPosition : targetPosition;

            // Move the rectTransform towards the current target position
            rectTransform.anchoredPosition = Vector3.MoveTowards(rectTransform.anchoredPosition, currentTargetPosition, step);
        }

        /// <summary>
        /// A popup that is already mid-flight turns around from its current position and goes back
        /// to the target again.
        /// </summary>
        public void StartAnimation()
        {
            // reset critical states; otherwise they contain to other state since we do not reset the rectTransform
            timeReachedTargetPosition = 0;
            isGoingToOrigin = false;
            // enable the script when StartAnimation is called
            enabled = true;
        }
    }

}
