/*
 * Keeps a serialized integer id on a GameObject that can be read, and replaced at runtime by
 * ChangeWorldObjectIdLive.
 */
using UnityEngine;
namespace SpaceCraft
{
    public class WorldUniqueId : MonoBehaviour
    {
        [SerializeField] private int worldUniqueId;
        public int GetWorldUniqueId()
        {
            return worldUniqueId;
        }
        public void ChangeWorldObjectIdLive(int _worldUniqueId)
        {
            worldUniqueId = _worldUniqueId;
        }
    }
}
