/*
 * Appends groupMapChip to the tier 6 unlock list when the component starts.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class UpdateObjectMapChip : MonoBehaviour
    {
        public GroupDataItem groupMapChip;

        void Start()
        {
            // Nothing checks for duplicates, so each instance adds the group again.
            Managers.GetManager<UnlockingHandler>().tier6GroupToUnlock.Add(groupMapChip);
        }
    }

}
