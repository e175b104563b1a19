/*
 * Links a flock member to its group data and controller; SetFlockController must run before Start,
 * or the component removes itself.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class FlockChild : MonoBehaviour
    {
        [Tooltip("Flock group hatched")]
        public GroupData flockGroup;

        protected FlockController flockController;

        public void SetFlockController(FlockController _flockController)
        {
            flockController = _flockController;
        }

        protected void Start()
        {
            // when spawned randomly it knows the flock but that's not the case of Larvae hatched eggs
            if (flockController == null)
            {
                // Destroys only this component and leaves the game object in place.
                Destroy(this);
                return;
            }

        }

        public Group GetFlockGroup()
        {
            // Looks the group up through GroupsHandler by the id stored in flockGroup.
            return GroupsHandler.GetGroupViaId(flockGroup.id);
        }

        protected bool RandomPercentChance(float _chanceOnAHundred)
        {
            // With 30 this is true when the roll falls below 30; with 0 it is never true.
            return _chanceOnAHundred > Random.Range(0f, 100f);
        }

    }
}
