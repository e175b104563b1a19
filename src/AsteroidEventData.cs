/*
 * Holds the settings for one asteroid spawning event (prefab, spawn interval, live and total
 * limits, spawn distance) together with runtime counters that callers read and change. Asteroid
 * lowers the live count by one on impact, and the spawner can compare the counts with the two
 * limits and use the last spawn time to pace spawning.
 */
using System;
using UnityEngine;

namespace SpaceCraft
{
    [CreateAssetMenu(fileName = "AsteroidEventData", menuName = "Planet Crafter/AsteroidEventData", order = 0)]
    public class AsteroidEventData : ScriptableObject
    {
        public GameObject asteroidGameObject;
        [Range(0.1f,10)]
        public float spawnOneEvery;
        public int maxAsteroidsSimultaneous;
        [Tooltip("0 = no limit")]
        public int maxAsteroidsTotal;
        public int distanceFromPlayer;

        /// <summary>
        /// Runtime counters held on the asset instance and changed only through the Change methods.
        /// </summary>
        private int currentExistingAsteroids;

        private int totalSpawnedAsteroids;
        private float lastTimeSentOne;

        /// <summary>
        /// Adds the signed delta as given, with no clamping, so a negative result is possible.
        /// </summary>
        public void ChangeExistingAsteroidsCount(int _change)
        {
            currentExistingAsteroids += _change;
        }
        public int GetExistingAsteroidsCount(){
            return currentExistingAsteroids;
        }
        
        public void ChangeTotalAsteroidsCount(int _change)
        {
            totalSpawnedAsteroids += _change;
        }
        public int GetTotalAsteroidsCount(){
            return totalSpawnedAsteroids;
        }

        public int GetMaxAsteroidsSimultaneous()
        {
            return maxAsteroidsSimultaneous;
        }
        public int GetMaxAsteroidsTotal()
        {
            // A configured value of 0 means no limit and returns 999999999, so a comparison
            // against the total count never stops spawning in practice.
            if (maxAsteroidsTotal != 0)
                return maxAsteroidsTotal;
            return 999999999;
        }

        public void SetLastTimeSentOne(float _lastTimeSentOne)
        {
            lastTimeSentOne = _lastTimeSentOne;
        }

        public float GetLastTimeSentOne()
        {
            return lastTimeSentOne;
        }
    }
}
