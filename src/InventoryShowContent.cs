/*
 * Shows 3D copies of an inventory's items inside a row of containers, item i in container i. Each
 * content change clears every container and clones the item's associated object, or its growable
 * group's object when showGrowable is set, then strips colliders, particles and the first Light
 * found. An optional group list limits which items are drawn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class InventoryShowContent : MonoBehaviour
    {
        public List<GameObject> objectsContainer;
        [Tooltip("If set : Will only show growable groups gameobject")]public bool showGrowable;
        [Tooltip("If set : Will only show groups in that list")]
        public List<GroupDataItem> showOnlyThisGroups;

        private Inventory inventory;
        /// <summary>
        /// Filled from showOnlyThisGroups; when empty, no group filter applies.
        /// </summary>
        private List<Group> groupsAuthorized = new List<Group>();
        public void SetShowContentInventory(Inventory _inventory)
        {
            inventory = _inventory;
            foreach(GroupDataItem g in showOnlyThisGroups)
            {
                if (g == null)
                {
                    continue;
                }
                groupsAuthorized.Add(GroupsHandler.GetGroupViaId(g.id));
            }
            // Draws the current content once before subscribing to later changes.
            OnInventoryModified(null, false);
            inventory.inventoryContentModified += OnInventoryModified;
        }

        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            foreach (GameObject container in objectsContainer)
            {
                GameObjects.DestroyAllChildren(container);
            }
            // The loop runs over containers, not items: 3 containers and 5 items show items 0 to
            // 2, while extra containers stay empty.
            for (int i = 0; i < objectsContainer.Count; i++)
            {
                if (inventory.GetInsideWorldObjects().Count > i)
                {
                    WorldObject groupWorldObject = inventory.GetInsideWorldObjects()[i];
                    
                    GameObject groupAssociatedGameObject = groupWorldObject.GetGroup().GetAssociatedGameObject(); 
                    GameObject groupAssociatedGameObjectGrowable = null;
                    if (groupWorldObject.GetGroup() is GroupItem && ((GroupItem)groupWorldObject.GetGroup()).GetGrowableGroup() != null)
                    {
                        groupAssociatedGameObjectGrowable = ((GroupItem)groupWorldObject.GetGroup()).GetGrowableGroup().GetAssociatedGameObject();
                    }
                    // With showGrowable set, an item without a growable group yields null and its
                    // container stays empty.
                    GameObject groupAssociatedGameObjectChosen = showGrowable ? groupAssociatedGameObjectGrowable : groupAssociatedGameObject;
                    
                    if (groupAssociatedGameObjectChosen != null)
                    {
                        // A filtered-out item leaves container i empty; later items do not shift
                        // into it.
                        if (groupsAuthorized.Count > 0)
                        {
                            if (!groupsAuthorized.Contains(groupWorldObject.GetGroup()))
                            {
                                continue;
                            }
                        }                       
                            GameObject clonedObject = Instantiate(groupAssociatedGameObjectChosen, objectsContainer[i].transform);
                            // Scale is reset so the container's own transform decides the
                            // displayed size.
                            clonedObject.transform.localScale = Vector3.one;
                            Destroy(clonedObject.GetComponentInChildren<Light>());
                            GameObjects.RemoveCollidersOnChildren(clonedObject);
                            GameObjects.RemoveParticlesOnChildren(clonedObject);
                        }
                    
                }
            }
        }


        /// <summary>
        /// Unsubscribing stops a destroyed component from rebuilding on content changes.
        /// </summary>
        private void OnDestroy()
        {
            if(inventory != null)
            {
                inventory.inventoryContentModified -= OnInventoryModified;
            }
        }
    }
}
