/*
 * Models one container of world objects with a capacity, an optional whitelist of groups, and a
 * logistic entity holding its supply groups, demand groups and priority. Additions and removals go
 * through AddItem, RemoveItem or DropObjectsIfNotEnoughSpace. These refresh the on-screen
 * displayer when one exists and raise inventoryContentModified with the object and whether it was
 * added, so listener components can react. The displayer exists only after DisplayIn has been
 * called; before that, refreshes do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SpaceCraft
{
    public class Inventory
    {
        private int inventoryId;
        private int inventorySize;

        private InventoryDisplayer inventoryDisplayer;
        private List<WorldObject> worldObjectsInInventory;
        /// <summary>
        /// An empty list means any group is accepted. Once a group is added, only listed groups can
        /// enter through AddItem.
        /// </summary>
        private List<Group> authorizedGroups;
        private InventoryDisplayOptions inventoryDisplayOptions;

        private LogisticEntity logisticEntity;

        /// <summary>
        /// Invoked with the modified object and true for an addition or false for a removal. It
        /// stays null until a listener subscribes, which PropagateModification checks.
        /// </summary>
        public InventoryModifiedEvent inventoryContentModified;

        public Inventory(int _inventoryId, int _inventorySize, List<WorldObject> _worldObjectsInInventory = null, List<Group> _supplyGroups = null, List<Group> _demandGroups = null, int _priority = 0)
        {
            inventoryId = _inventoryId;
            inventorySize = _inventorySize;

            // A supplied list is used directly as the content list rather than copied.
            worldObjectsInInventory = _worldObjectsInInventory != null ? _worldObjectsInInventory : new List<WorldObject>();

            authorizedGroups = new List<Group>();

            logisticEntity = new LogisticEntity();
            logisticEntity.SetSupplyGroups(_supplyGroups);
            logisticEntity.SetDemandGroups(_demandGroups);
            logisticEntity.SetPriority(_priority);
        }

        public bool AddItem(WorldObject _worldObject)
        {
            // The whitelist check comes first, so an unauthorized item is refused even when there
            // is room.
            if (authorizedGroups.Count > 0 && !authorizedGroups.Contains(_worldObject.GetGroup()))
            {
                return false;
            }
            if (AddItemInInventory(_worldObject))
            {
                RefreshDisplayerContent();
                PropagateModification(_worldObject, true);
                return true;
            }
            return false;
        }
        private bool AddItemInInventory(WorldObject _worldObject)
        {
            // Refuses when the inventory is full or already holds the same object, which keeps
            // each object in the list at most once. An accepted object has its position and
            // rotation reset.
            if (!IsFull() && !worldObjectsInInventory.Contains(_worldObject))
            {
                worldObjectsInInventory.Add(_worldObject);
                _worldObject.ResetPositionAndRotation();
                return true;
            }
            return false;
        }
        public void RemoveItem(WorldObject _worldObject, bool _destroyWorldObject = false)
        {
            worldObjectsInInventory.Remove(_worldObject);
            PropagateModification(_worldObject, false);
            RefreshDisplayerContent();
            // When destruction is requested, it happens after listeners and the displayer have
            // already seen the removal.
            if (_destroyWorldObject)
            {
                WorldObjectsHandler.DestroyWorldObject(_worldObject);
            }
        }

        public void RemoveItems(List<Group> _groups, bool _destroyWorldObjects = true, bool _displayInformation = false)
        {
            List<WorldObject> _destroyedObjs = new List<WorldObject>();
            // Group use
            foreach (Group _group in _groups)
            {
                // For each requested group only one object is removed, the last match in the list.
                // So groups A, A against three A objects remove two of them. A group with no match
                // is skipped.
                for(int _i = worldObjectsInInventory.Count - 1; _i > -1; _i--)
                {
                    if (worldObjectsInInventory[_i].GetGroup() == _group)
                    {
                        _destroyedObjs.Add(worldObjectsInInventory[_i]);
                        RemoveItem(worldObjectsInInventory[_i]);
                        break;
                    }
                }
            }
            // destroyed item
            if (_destroyWorldObjects)
            {
                // Destruction happens after all removals, so every removal event fires before any
                // object is destroyed.
                WorldObjectsHandler.DestroyWorldObjects(_destroyedObjs);
            }
            // Information
            if (_displayInformation)
            {
                InformationsDisplayer _displayer = Managers.GetManager<DisplayersHandler>().GetInformationsDisplayer();
                foreach (WorldObject _worldObject in _destroyedObjs)
                {
                    // Each removed object adds its own information line, so two objects of one
                    // group show two lines.
                    _displayer.AddInformation(2f, Readable.GetGroupName(_worldObject.GetGroup()), DataConfig.UiInformationsType.OutInventory, _worldObject.GetGroup().GetImage());
                }
            }
        }

        public void DestroyAllItemsInside()
        {
            // Iterates from the end because RemoveItem shrinks the list. Objects whose group is
            // not a GroupItem are always destroyed, while GroupItems flagged cantBeDestroyed stay.
            for (int _i = worldObjectsInInventory.Count - 1; _i > -1; _i--)
            {
                WorldObject _worldObject = worldObjectsInInventory[_i];
                if (!(_worldObject.GetGroup() is GroupItem) || !((GroupItem)_worldObject.GetGroup()).GetCantBeDestroyed())
                {
                    RemoveItem(_worldObject, true);
                }
            }
        }

        public List<WorldObject> GetInsideWorldObjects()
        {
            return worldObjectsInInventory;
        }

        public int GetId()
        {
            return inventoryId;
        }
        public int GetSize()
        {
            return inventorySize;
        }
        public LogisticEntity GetLogisticEntity()
        {
            return logisticEntity;
        }
        public void SetSize(int _inventorySize)
        {
            if (_inventorySize != inventorySize)
            {
                inventorySize = _inventorySize;
                RefreshDisplayerContent();
            }
        }
        public bool IsFull()
        {
            // Uses >=, so a size of 0 always counts as full. A list longer than its size, as after
            // SetSize lowers it, also still counts as full.
            return worldObjectsInInventory.Count >= inventorySize;
        }
        public bool IsEmpty()
        {
            return worldObjectsInInventory.Count <= 0;
        }

        public bool ContainsItems(List<Group> _groups)
        {
            // Check if every group are in the inventory
            foreach(bool _status in ItemsContainsStatus(_groups))
            {
                // Returns false on the first unmatched group, so an empty request returns true.
                // Repeats count: groups A, A require two A objects.
                if (!_status)
                {
                    return false;
                }
            }
            return true;
        }
        public bool ContainWorldObject(WorldObject _worldObject)
        {
            foreach (WorldObject _obj in worldObjectsInInventory)
            {
                if(_obj == _worldObject)
                {
                    return true;
                }
            }
            return false;
        }

        public List<bool> ItemsContainsStatus(List<Group> _groups)
        {
            // Copy the world object list
            List<WorldObject> _worldObjectList = new List<WorldObject>(worldObjectsInInventory);
            // Check if every group are in the inventory
            List<bool> _containStatusList = new List<bool>();
            foreach (Group _group in _groups)
            {
                WorldObject _worldObjectWithGroup = null;
                foreach (WorldObject _worldObject in _worldObjectList)
                {
                    if(_worldObject != null && _worldObject.GetGroup() == _group)
                    {
                        _worldObjectWithGroup = _worldObject;
                        break;
                    }
                }
                if (_worldObjectWithGroup != null)
                {
                    _worldObjectList.Remove(_worldObjectWithGroup);
                }
                // Produces one status per requested group, in order. With a single A inside,
                // groups A, A give true and then false.
                _containStatusList.Add(_worldObjectWithGroup != null);
            }
            return _containStatusList;
        }

        public void AddAuthorizedGroup(Group _group)
        {
            // There is no duplicate check, so adding the same group twice only repeats it in the
            // list.
            authorizedGroups.Add(_group);
        }
        public List<Group> GetAuthorizedGroups()
        {
            return authorizedGroups;
        }


        public List<WorldObject> GetWorldObjectsOfGroup(Group _group)
        {
            List<WorldObject> _worldObjects = new List<WorldObject>();
            foreach (WorldObject _worldObj in worldObjectsInInventory)
            {
                if (_worldObj.GetGroup() == _group)
                {
                    _worldObjects.Add(_worldObj);
                }
            }
            return _worldObjects;
        }

        public List<WorldObject> DropObjectsIfNotEnoughSpace(Vector3 _dropPosition)
        {
            List<WorldObject> _worldObjectsDropped = new List<WorldObject>();
            // Drop to world if not enough space in container (happen after removing upgrade module)
            if (IsFull())
            {
                // Example: with size 10 and 13 objects, the objects at indexes 12, 11 and 10 are
                // dropped, which are the last ones in the list. Walking backwards keeps the lower
                // indexes valid while removing.
                for (int _i = worldObjectsInInventory.Count - 1; _i > -1; _i--)
                {
                    // When the count equals the size, IsFull is true but no index reaches
                    // inventorySize, so nothing is dropped.
                    if (_i >= inventorySize)
                    {
                        WorldObject _worldObject = worldObjectsInInventory[_i];
                        // Dropped objects are placed in the world, not destroyed. Each removal
                        // raises the event, and a single display refresh follows at the end.
                        WorldObjectsHandler.DropOnFloor(_worldObject, _dropPosition);
                        _worldObjectsDropped.Add(_worldObject);
                        worldObjectsInInventory.Remove(_worldObject);
                        PropagateModification(_worldObject, false);
                    }
                }
                RefreshDisplayerContent();
            }
            return _worldObjectsDropped;
        }

        public void RefreshDisplayerContent()
        {
            if (inventoryDisplayer == null)
            {
                return;
            }
            inventoryDisplayer.RefreshContent();
        }
        public void ReEnableRefreshDisplayBlocks()
        {
            if (inventoryDisplayer == null)
            {
                return;
            }
            foreach (InventoryBlock block in inventoryDisplayer.GetInventoryBlocks())
            {
                block.EnableRefreshDisplay();
            }
        }

        private void PropagateModification(WorldObject _worldObjectModified, bool _added)
        {
            if (inventoryContentModified != null)
            {
                inventoryContentModified(_worldObjectModified, _added);
            }
        }

        public void AutoSort()
        {
            // OrderBy builds a new list, so any list obtained earlier from GetInsideWorldObjects,
            // or passed to the constructor, no longer tracks the contents after sorting. Objects
            // of the same group keep their relative order because OrderBy is stable.
            worldObjectsInInventory = worldObjectsInInventory.OrderBy(o => o.GetGroup().GetId()).ToList();
            inventoryDisplayer.RefreshContent();
        }

        public void SetDisplayOptions(InventoryDisplayOptions _inventoryDisplayOptions)
        {
            inventoryDisplayOptions = _inventoryDisplayOptions;
        }

        /// <summary>
        /// Instantiates a new displayer that fills the parent rect and replaces any earlier
        /// displayer. Display options, when set, override _showMoveAllIcon.
        /// </summary>
        public void DisplayIn(GameObject parent, bool _showMoveAllIcon = false, bool _isRightInventory = false, bool _showLogistics = false)
        {
            // Clears everything already under the parent before the new displayer is added.
            GameObjects.DestroyAllChildren(parent, false);
            GameObject container = GameObject.Instantiate(Managers.GetManager<VisualsResourcesHandler>().GetInventoryDisplayer());
            inventoryDisplayer = container.GetComponent<InventoryDisplayer>();

            inventoryDisplayer.SetInventory(this, !_isRightInventory);
            if (inventoryDisplayOptions == null)
            {
                inventoryDisplayer.SetMoveAllDisplay(_showMoveAllIcon, _isRightInventory);
            }
            else
            {
                inventoryDisplayer.SetMoveAllDisplay(inventoryDisplayOptions.showMoveAll, _isRightInventory);
            }
            inventoryDisplayer.SetLogisticsDisplay(_showLogistics);
            inventoryDisplayer.RefreshContent();

            RectTransform parentRectTransform = parent.GetComponent<RectTransform>();
            RectTransform childRectTransform = container.GetComponent<InventoryDisplayer>().GetComponent<RectTransform>();
            // After parenting, the position, size and scale are reset so the displayer sits at the
            // parent's origin, matches the parent's sizeDelta and has scale 1.
            container.GetComponent<InventoryDisplayer>().transform.SetParent(parent.transform);
            childRectTransform.localPosition = new Vector3(0, 0, 0);
            childRectTransform.sizeDelta = new Vector2(
                parentRectTransform.sizeDelta.x,
                parentRectTransform.sizeDelta.y);
            childRectTransform.localScale = new Vector3(1, 1, 1);
        }
    }
}
