/*
 * Drives a day/night value from 0 (full day) to 100 (full night) and back, on a coroutine that
 * Start launches and that ticks every updateCoroutineTime seconds. Once fullDayStayTime minutes
 * have passed since the last full day began, each tick adds nightFallSpeed to a counter that
 * Mathf.PingPong folds into 0..100, so the value climbs to night and then falls back. When it
 * falls to 1 or below, it snaps to 0 and the full-day timer restarts. Other code reads the value
 * through GetDayNightLerpValue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace SpaceCraft
{
    public class EnvironmentDayNightCycle : MonoBehaviour
    {
        [Tooltip("Time in minutes that is garanted to be fully day")]
        public float fullDayStayTime;
        [Range(0.01f, 50f)]
        public float nightFallSpeed;
        /// <summary>
        /// Starting at -99 shortens only the first full-day wait by 99 seconds; with
        /// fullDayStayTime 5, night begins after about 300 - 99 = 201 s instead of 300 s.
        /// </summary>
        float fullPhaseTimeReached = -99f;
        // 0 is full day
        // 100 is full night
        float dayNightLerpValue = 0f;
        /// <summary>
        /// Raw counter fed to PingPong, which has no upper bound; it is reset to 0 at each return
        /// to day.
        /// </summary>
        float pongValue = 0f;
        float previousLerpValue = 0f;
        [SerializeField] private float updateCoroutineTime = 0.5f;
        void Start()
        {
            StartCoroutine(SetDayNightLerpValue(updateCoroutineTime));
        }
        IEnumerator SetDayNightLerpValue(float timeRepeat)
        {
            while (true)
            {
                // Lerp day / night with pingpong from stay half day time to stay nigh time, overloop each min, until it is half day.
                if (Time.time > (fullPhaseTimeReached + (fullDayStayTime * 60f)))
                {
                    pongValue += nightFallSpeed;
                    previousLerpValue = dayNightLerpValue;
                    dayNightLerpValue = Mathf.PingPong(pongValue, 100f);
                    // Reset timer
                    if (dayNightLerpValue <= 1f && previousLerpValue > dayNightLerpValue)
                    {
                        fullPhaseTimeReached = Time.time;
                        pongValue = 0f;
                        dayNightLerpValue = 0f;
                    }
                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }
        public float GetDayNightLerpValue()
        {
            return dayNightLerpValue;
        }
    }
}
