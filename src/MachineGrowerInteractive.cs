using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// Add to this component any gameobject that you want to show when the machine is growing
    /// </summary>
    public class MachineGrowerInteractive : MonoBehaviour
    {
        public List<GameObject> toShowOnGrowing;

        /// <summary>
        /// Every listed object follows the status; a null entry would throw.
        /// </summary>
        public void SetGrowingStatus(bool _isGrowing)
        {
            foreach(GameObject gameObject in toShowOnGrowing)
            {
                gameObject.SetActive(_isGrowing);
            }
        }
    }
}
