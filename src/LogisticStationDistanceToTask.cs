/*
 * Pairs a drone station with its distance to a task's pickup point, so that a list of pairs can be
 * sorted nearest first.
 */
using System;
using UnityEngine;

namespace SpaceCraft
{
    public class LogisticStationDistanceToTask : IComparable
    {
        MachineDroneStation machineDroneStation;
        float distanceToSupply;

        public LogisticStationDistanceToTask(MachineDroneStation _machineDroneStation, float _distanceToSupply)
        {
            machineDroneStation = _machineDroneStation;
            distanceToSupply = _distanceToSupply;
        }

        public float GetDistance() { return distanceToSupply; }
        public MachineDroneStation GetMachineDroneStation() { return machineDroneStation; }

        /// <summary>
        /// Orders by ascending distance. With this at 12 and the other at 31, it returns -1 and
        /// this sorts first; equal distances return 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            float concurrentDistance = (obj as LogisticStationDistanceToTask).GetDistance();
            if (concurrentDistance > distanceToSupply)
            {
                return -1;
            }
            else if (concurrentDistance < distanceToSupply)
            {
                return 1;
            }
            return 0;
        }
    }
}
