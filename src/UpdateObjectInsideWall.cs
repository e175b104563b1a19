/*
 * On Awake, adds an extra constructible group to the panel resources and to the tier 8 unlock
 * list, and puts its matching game object into the panel slot at index 11.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class UpdateObjectInsideWall : MonoBehaviour
    {
        public GroupDataConstructible groupDataInsideWall;
        public GameObject objectInsideWall;

        // it was done "dynamically" to keep order on lists
        private void Awake()
        {
            var thisResources = Managers.GetManager<PanelsResources>();
            thisResources.panelsGroupItems.Add(groupDataInsideWall);
            // This replaces the existing slot, so panelsGameObjects must already hold at least
            // twelve entries.
            thisResources.panelsGameObjects[11] = objectInsideWall;

            Managers.GetManager<UnlockingHandler>().tier8GroupToUnlock.Add(groupDataInsideWall);
        }
    }
}
