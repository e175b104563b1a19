using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// MachineOutsideGrowerSpecificRadius is used to setup a specific radius for specific items
    /// 
    /// This mean that in the machine grower outside, you can have multiple items with differents radiuses
    /// 
    /// eg : Small trees with radius 10 but bigrt trees with radius 30    
    /// </summary>
    public class MachineOutsideGrowerSpecificRadius : MachineGrowerBase
    {
        /// <summary>
        /// Pairs with specificRadius by position: the radius at index i applies to the object index
        /// at index i.
        /// </summary>
        public List<int> indexOfObjectToSpaw;
        public List<float> specificRadius;

        public float GetRadiusForObject(int _index)
        {
            // Index -1, for an object not in the list, returns 0 unless -1 is listed.
            if (indexOfObjectToSpaw.Contains(_index))
            {
                return specificRadius[indexOfObjectToSpaw.IndexOf(_index)];
            }
            return 0;
        }
    }
}
