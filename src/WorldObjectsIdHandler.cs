/*
 * Creates random world object ids and recognises scene objects by id. A new id is 20 × 10,000,000
 * plus a sub-id from 1,000,000 to 9,999,998; for example, 1234567 gives 201234567. Up to 10,000
 * random draws are checked against existing records, and the method returns 0 if all of them
 * collide.
 */
using UnityEngine;
namespace SpaceCraft
{
    public static class WorldObjectsIdHandler
    {
        public static int GetNewWorldObjectIdForDb()
        {
            int idPrefix = 20;

            // Try to find a non existing worldId
            for (int i = 0; i < 10000; i++)
            {
                int newWorldObjectId = (idPrefix * 10000000) + GetNewWorldObjectSubId();
                if (WorldObjectsHandler.GetWorldObjectViaId(newWorldObjectId) == null)
                {
                    return newWorldObjectId;
                }
            }
            return 0;
        }
        private static int GetNewWorldObjectSubId()
        {
            return UnityEngine.Random.Range(1000000, 9999999);
        }
        public static bool IsWorldObjectFromScene(int _worldObjectId)
        {
            // Text test: 105000000 counts as from the scene, and a generated id, which always
            // starts with "20", never does.
            return _worldObjectId.ToString().StartsWith("10");
        }
    }
}
