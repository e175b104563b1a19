/*
 * Marker component on water objects. Its flag tells WaterHandler to leave this volume out of
 * underwater checks.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class WaterVolume : MonoBehaviour
    {
        public bool ignoreForEnergyDetection;

        public bool GetIgnoreForEnergyDetection() { return ignoreForEnergyDetection; }
    }
}
