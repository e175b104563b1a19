using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// MachineGrowerIfLinkedWithGroup extends MachineGrowerBase, as it represents a growing process but with no gameobject spawn
    ///
    /// It's the most simple grower : depends on the time to grow (in minutes) and the growth will grow from 0 to 100    
    /// 
    /// MachineGrowerIfLinkedWithGroup is used by interactor in the building, using the inventory, as the inventory will spawn a world object that will be
    /// then try to be linked to a machine grower
    /// 
    /// eg: Filling the oven to build a furnace, with coal. The coal will be grown from 0 to 100%
    /// </summary>
    public class MachineGrowerIfLinkedGroup : MachineGrowerBase
    {
        /// <summary>
        /// Seconds between growth ticks.
        /// </summary>
        private float updateEvery = 2f;

        [Tooltip("Time to grow, In minutes")]
        public float timeToGrow;
        
        private WorldObject worldObject;
        private bool hasEnergy;
        private float increaseRate;

        // Start is called before the first frame update
        void Start()
        {
            // Growth per tick so 100 is reached in timeToGrow minutes, e.g. 2 minutes at 2 s ticks
            // is 60 ticks of about 1.67. A timeToGrow of 0 divides by zero.
            increaseRate = 100 * 1f / ((timeToGrow * 60f) / updateEvery);
            StartCoroutine(UpdateGrowth(updateEvery));
        }

        /// <summary>
        /// Used by the MachineGrowerEnergyHandler, at the first init, then only one by changes
        /// Every other logic here should be automatic
        /// </summary>
        /// <param name="_hasEnergy"></param>
        public void SetHasEnergy(bool _hasEnergy)
        {
            hasEnergy = _hasEnergy;
        }

        /// <summary>
        /// Execute
        /// </summary>
        private IEnumerator UpdateGrowth(float timeRepeat)
        {
            while(true)
            {
                // Nothing happens until a world object is linked and energy is on; the interactive
                // status stays as it was.
                if(worldObject != null && hasEnergy)
                {
                    if(worldObject.GetGrowth() < 100)
                    {
                        // Growth only advances while the world object has linked groups; otherwise
                        // it pauses without reset.
                        if(worldObject.HasLinkedGroups())
                        {
                            worldObject.SetGrowth(worldObject.GetGrowth() + increaseRate);
                            SetInteractiveStatus(true);
                        }
                        else
                        {
                            SetInteractiveStatus(false);
                        }
                    }
                    else
                    {
                        SetInteractiveStatus(false);
                        // Clamps the overshoot from the last increment back to 100.
                        worldObject.SetGrowth(100);
                    }
                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        public void SetWorldObjectForGrowerLink(WorldObject _worldObject)
        {
            worldObject = _worldObject;
        }
    }
}
