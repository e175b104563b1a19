/*
 * Marks an area with a no-larvae flag and a list of larvae group items to add to a pool, both
 * exposed through getters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class LarvaeZone : MonoBehaviour
    {
        public bool noLarvaeZone;
        public List<GroupDataItem> larvaesToAddToPool;

        private void Start()
        {
            // Moves the zone onto the layer named by GameConfig.layerIgnoreRaycast at startup.
            gameObject.layer = LayerMask.NameToLayer(GameConfig.layerIgnoreRaycast);            
        }

        public List<GroupDataItem> GetLarvaesToAddToPool()
        {
            return larvaesToAddToPool;
        }
        public bool GetNoLarvaeZone()
        {
            return noLarvaeZone;
        }
            
    }
}
