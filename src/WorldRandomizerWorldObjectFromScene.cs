/*
 * Replaces a world object placed in the scene with an object of the group chosen by the
 * WorldRandomizer given through SetWorldRandomizer, which must be called first. The replacement
 * takes the old object's parent, position, scale and world unique id, and it is marked so it will
 * not be randomized again. The old object is destroyed within a quarter second.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class WorldRandomizerWorldObjectFromScene : MonoBehaviour
    {
        private WorldRandomizer worldRandomizer;
        
        public void SetWorldRandomizer(WorldRandomizer _worldRandomizer)
        {
            worldRandomizer = _worldRandomizer;
        }

        public void ReplaceWorldObjectFromScene(WorldObjectFromScene _worldObjectFromScene)
        {
            GroupData replacementGroupData = worldRandomizer.GetReplacementForGroup(_worldObjectFromScene.GetGroupData());
            
            // If there is no replacement, or the replacement is the same group, the object is left
            // unchanged.
            if (replacementGroupData == null)
            {
                return;
            }

            if (_worldObjectFromScene.GetGroupData() == replacementGroupData)
            {
                return;
            }

            if (replacementGroupData != null)
            {
                GameObject replaceWorldObject = Instantiate(replacementGroupData.associatedGameObject, _worldObjectFromScene.transform.parent);
                replaceWorldObject.transform.position = _worldObjectFromScene.gameObject.transform.position;
                replaceWorldObject.transform.localScale= _worldObjectFromScene.gameObject.transform.localScale;
                int oldWorldObjectId = _worldObjectFromScene.gameObject.GetComponent<WorldUniqueId>().GetWorldUniqueId();
                // Copying the id keeps the replacement identified as the object it replaces.
                replaceWorldObject.GetComponent<WorldUniqueId>().ChangeWorldObjectIdLive(oldWorldObjectId);

                replaceWorldObject.GetComponent<WorldObjectFromScene>().SetDoNotRandomize();

                Destroy(_worldObjectFromScene.gameObject, Random.Range(0f, 0.25f));
            }
        }
    }
}
