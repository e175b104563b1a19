/*
 * Static registry of every WorldObject record, plus three derived lists (constructed, items,
 * drone-pickable items), that also spawns their GameObjects. SetAllWorldObjects loads saved
 * records, and PlaceAllWorldObjects then instantiates the ones marked placed. New records go
 * through CreateNewWorldObject and StoreNewWorldObject, which keep the derived lists and a change
 * counter in step, and DestroyWorldObject removes records from all of them. InstantiateWorldObject
 * clones the group's GameObject and attaches the association, inventory and panel components.
 * Getters return the live lists, so callers share and can change this state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
namespace SpaceCraft
{
    public static class WorldObjectsHandler
    {
        /// <summary>
        /// Replaced wholesale by SetAllWorldObjects with the caller's own list, which this class
        /// then adds to and removes from.
        /// </summary>
        private static List<WorldObject> allWorldObjects = new List<WorldObject>();
        private static List<WorldObject> constructedWorldObjects = new List<WorldObject>();
        private static List<WorldObject> itemsWorldObjects = new List<WorldObject>();
        /// <summary>
        /// Unlike the constructed and items lists, this one also takes objects whose id marks them
        /// as from the scene.
        /// </summary>
        private static List<WorldObject> itemsPickablesWorldObjects = new List<WorldObject>();
        private static bool hasLoadedData = false;
        private static bool hasInitiatedAllObjects = false;
        /// <summary>
        /// Raised by one on each store and each removal of a non-scene constructible; callers only
        /// compare it for inequality through HasNewConstructed.
        /// </summary>
        private static float stateConstructedObjectsIndex = 0;
        private static float dropDefaultSize = 0.85f;
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void Init()
        {
            // Only this flag is reset when the runtime initialises; the lists and hasLoadedData
            // keep their current values.
            hasInitiatedAllObjects = false;
        }
        /// <summary>
        /// Rebuilds the derived lists from scratch and raises the counter once per non-scene
        /// constructible, so loading 3 buildings adds 3 and every watcher sees a change.
        /// </summary>
        public static void SetAllWorldObjects(List<WorldObject> _allWorldObjects)
        {
            allWorldObjects = _allWorldObjects;
            constructedWorldObjects = new List<WorldObject>();
            itemsWorldObjects = new List<WorldObject>();
            itemsPickablesWorldObjects = new List<WorldObject>();
            foreach (WorldObject wo in allWorldObjects)
            {
                AddToSpecificLists(wo);
                ChangeStateIndex(wo);
            }
            hasLoadedData = true;
        }
        public static void PlaceAllWorldObjects()
        {
            // Loops over a copy so that the walk is not broken if anything reached from
            // InstantiateWorldObject changes allWorldObjects.
            foreach (WorldObject wo in new List<WorldObject>(allWorldObjects))
            {
                if (wo.GetIsPlaced())
                {
                    InstantiateWorldObject(wo, true);
                }
            }
            hasInitiatedAllObjects = true;
        }

        /// <summary>
        /// Places the same objects as PlaceAllWorldObjects, then logs the placed count per group
        /// id, lowest first; it leaves hasInitiatedAllObjects unchanged.
        /// </summary>
        public static void PlaceAllWorldObjectsWithStats()
        {
            Dictionary<string, int> statsGroups = new Dictionary<string, int>();
            foreach (WorldObject wo in new List<WorldObject>(allWorldObjects))
            {
                if (wo.GetIsPlaced())
                {
                    InstantiateWorldObject(wo, true);
                    string groupId = wo.GetGroup().GetId();
                    if (statsGroups.ContainsKey(groupId))
                    {
                        statsGroups[groupId] = statsGroups[groupId] + 1;
                    }
                    else 
                    {
                        statsGroups[groupId] = 1;
                    }
                }
            }
            foreach (KeyValuePair<string, int> entry in statsGroups.OrderBy(entry => entry.Value))
            {
                Debug.Log(entry.Key + " : " + entry.Value);
            }
        }
        /// <summary>
        /// An id of 0 requests a fresh random id; any other id is used as given, with no check that
        /// it is free. The record is stored and registered, but no GameObject is instantiated.
        /// </summary>
        public static WorldObject CreateNewWorldObject(Group _group, int _worldObjectId = 0, GameObject _gameObject = null)
        {
            WorldObject newWorldObject = new WorldObject(
                _worldObjectId == 0 ? WorldObjectsIdHandler.GetNewWorldObjectIdForDb() : _worldObjectId,
                _group
            );
            newWorldObject.SetGameObject(_gameObject);
            StoreNewWorldObject(newWorldObject);
            return newWorldObject;
        }
        /// <summary>
        /// Returns null and spawns nothing when the group or its associated GameObject is missing.
        /// Otherwise it clones that GameObject at the stored position and rotation and binds the
        /// record to the clone.
        /// </summary>
        public static GameObject InstantiateWorldObject(WorldObject _worldObject, bool _fromDb = false)
        {
            if (_worldObject.GetGroup() == null)
            {
                return null;
            }
            _worldObject.SetIsFromDb(_fromDb);
            var groupGo = _worldObject.GetGroup().GetAssociatedGameObject();
            // Fail if group disabled or incorrectly set (maybe removed)
            if (groupGo == null)
            {
                return null;
            }
            GameObject actualPlacedObject = UnityEngine.Object.Instantiate(groupGo);
            actualPlacedObject.transform.position = _worldObject.GetPosition();
            actualPlacedObject.transform.rotation = _worldObject.GetRotation();
            WorldObjectAssociated woa = actualPlacedObject.GetComponent<WorldObjectAssociated>();
            if (woa == null) {
                woa = actualPlacedObject.AddComponent<WorldObjectAssociated>();
            }
            woa.SetWorldObject(_worldObject);
            // Object.Destroy is deferred, so the component is still present until the end of this
            // frame.
            UnityEngine.Object.Destroy(actualPlacedObject.GetComponent<WorldObjectFromScene>());
            if (!_fromDb && _worldObject.GetGroup().GetInventorySize() > 0 && _worldObject.GetLinkedInventoryId() == 0)
            {
                Inventory newInventory = InventoriesHandler.CreateNewInventory(_worldObject.GetGroup().GetInventorySize());
                _worldObject.SetLinkedInventoryId(newInventory.GetId());
            }
            // A linked id of 0 means no inventory. This covers loaded objects as well, so any
            // record whose group has slots ends up with an inventory of that size.
            if (_worldObject.GetGroup().GetInventorySize() > 0 && _worldObject.GetLinkedInventoryId() == 0)
            {
                Inventory newInventory = InventoriesHandler.CreateNewInventory(_worldObject.GetGroup().GetInventorySize());
                _worldObject.SetLinkedInventoryId(newInventory.GetId());
            }
            if (_worldObject.GetLinkedInventoryId() != 0)
            {
                // Reuses an InventoryAssociated already on the GameObject and adds one otherwise.
                InventoryAssociated iw = (
                    actualPlacedObject.GetComponent<InventoryAssociated>() == null
                        ? actualPlacedObject.AddComponent<InventoryAssociated>()
                        : actualPlacedObject.GetComponent<InventoryAssociated>()
                );
                iw.SetInventory(
                    InventoriesHandler.GetInventoryById(_worldObject.GetLinkedInventoryId())
                );
            }
            if (_worldObject.HasUnitGeneration() && actualPlacedObject.GetComponent<ActionnableShowInfos>() == null)
            {
                actualPlacedObject.AddComponent<ActionnableShowInfos>();
            }
            // Is construction, not an item
            if (_worldObject.GetGroup() is GroupConstructible)
            {
                GroupConstructible gr  = (GroupConstructible)_worldObject.GetGroup();
                SetPanelsForNewlyInstantiatedWorldObject(_worldObject, actualPlacedObject);
                // Change only if new constructed (if is from DB, will be changed at DB parse anyway)
                if (!_fromDb)
                {
                    // Only new builds adjust their neighbouring panels; for loaded objects this
                    // happens while the saved data is parsed.
                    ChangeContingousPanels(actualPlacedObject);
                }
                // Building a new energy generator makes every energy requester recalculate;
                // loading one does not.
                if (!_fromDb && gr.GetGroupUnitGeneration(DataConfig.WorldUnitType.Energy) != 0)
                {
                    Managers.GetManager<RequireEnergyHandler>().UpdateAllEnergyRequester();
                }
            }
            // Set after the components are configured, so listeners on the event below see a
            // complete GameObject.
            _worldObject.SetGameObject(actualPlacedObject);
            // Fires only for constructibles built in play, never for ones loaded from the save.
            if (_worldObject.GetGroup() is GroupConstructible && onConstructibleInstantiated != null && !_fromDb)
            {
                onConstructibleInstantiated.Invoke(_worldObject);
            }
            return actualPlacedObject;
        }
        public static OnConstructibleInstantiated onConstructibleInstantiated;
        public static GameObject CreateAndInstantiateWorldObject(Group _group, Vector3 _position, Quaternion _rotation)
        {
            // Generates the id here, so CreateNewWorldObject receives a non-zero id and does not
            // draw a second one.
            WorldObject newWorldObject = CreateNewWorldObject(_group, WorldObjectsIdHandler.GetNewWorldObjectIdForDb());
            newWorldObject.SetPositionAndRotation(_position, _rotation);
            return InstantiateWorldObject(newWorldObject, false);
        }
        public static WorldObject CreateAndDropOnFloor(Group _group, Vector3 _position, float _dropSize = 0)
        {
            WorldObject droppedWorldObject = CreateNewWorldObject(_group);
            DropOnFloor(droppedWorldObject, _position, _dropSize);
            return droppedWorldObject;
        }
        public static void DropOnFloor(WorldObject _worldObject, Vector3 _position, float _dropSize = 0)
        {
            _worldObject.SetPositionAndRotation(
                _position,
                new Quaternion(0, 0, 0, 0)
            );
            GameObject worldObjectDroppedGo = InstantiateWorldObject(_worldObject, false);
            // 0 selects the default: 0 gives 0.85, and 0.5 stays 0.5.
            float finalDropSize = _dropSize == 0 ? dropDefaultSize : _dropSize;
            worldObjectDroppedGo.transform.localScale = new Vector3(
                finalDropSize,
                finalDropSize,
                finalDropSize
            );
            // The integer overload of Random.Range excludes its maximum, so the yaw is 90 to 179
            // degrees.
            worldObjectDroppedGo.transform.Rotate(0f, UnityEngine.Random.Range(90, 180), 0f);
            // Records whether the GameObject already had a Rigidbody; only one added here gets the
            // heavy, damped settings and the delayed hand-off below.
            bool hasPhysics = true;
            if (worldObjectDroppedGo.GetComponent<Rigidbody>() == null)
            {
                hasPhysics = false;
                Rigidbody rb = worldObjectDroppedGo.AddComponent<Rigidbody>();
                rb.mass = 500;
                rb.drag = 2;
            }
            if (worldObjectDroppedGo.GetComponent<ActionGrabable>() == null)
            {
                worldObjectDroppedGo.AddComponent<ActionGrabable>();
            }
            // Removes any ActionMinable, so a dropped item can only be grabbed.
            UnityEngine.Object.Destroy(worldObjectDroppedGo.GetComponent<ActionMinable>());
            if (!hasPhysics)
            {
                worldObjectDroppedGo.AddComponent<ComponentDestroyAfterDelay>()
                    .DestroyAfterDelay(20f, worldObjectDroppedGo.GetComponent<Rigidbody>());
            }
            // Save actual position after settled in world
            worldObjectDroppedGo.GetComponent<WorldObjectAssociated>().AutoSavePositionAfterDelay(2f);
            // Saves several times as the body settles, so the stored position follows it even if
            // it is still moving after the first save.
            worldObjectDroppedGo.GetComponent<WorldObjectAssociated>().AutoSavePositionAfterDelay(7f);
            worldObjectDroppedGo.GetComponent<WorldObjectAssociated>().AutoSavePositionAfterDelay(14f);
            worldObjectDroppedGo.GetComponent<WorldObjectAssociated>().AutoSavePositionAfterDelay(25f);
            Managers.GetManager<GlobalAudioHandler>().PlayDropObject();
        }
        /// <summary>
        /// Applies saved panel types to child panels in hierarchy order. The index advances only
        /// after a panel changes successfully, and exceptions are swallowed. With 3 panels and 2
        /// saved ids, the third lookup runs out of range and that panel keeps its default.
        /// </summary>
        private static void SetPanelsForNewlyInstantiatedWorldObject(WorldObject _worldObject, GameObject _newPlacedWorldObject)
        {
            if (_worldObject.GetPanelsId() != null && _worldObject.GetPanelsId().Count > 0)
            {
                Panel[] panelsOnPlacedObject = _newPlacedWorldObject.GetComponentsInChildren<Panel>();
                int panelIndex = 0;
                foreach (Panel p in panelsOnPlacedObject)
                {
                    try
                    {
                        DataConfig.BuildPanelSubType panelType = (DataConfig.BuildPanelSubType)_worldObject.GetPanelsId()[panelIndex];
                        p.ChangePanel(panelType);
                        panelIndex++;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        private static void ChangeContingousPanels(GameObject _newPlacedWorldObject)
        {
            Panel[] panelsOnPlacedObject = _newPlacedWorldObject.GetComponentsInChildren<Panel>();
            foreach (Panel p in panelsOnPlacedObject)
            {
                p.ChangePanelAndContigousPanel();
            }
        }
        /// <summary>
        /// Does no duplicate check; storing the same record twice lists it twice.
        /// </summary>
        private static void StoreNewWorldObject(WorldObject _worldObject)
        {
            allWorldObjects.Add(_worldObject);
            AddToSpecificLists(_worldObject);
            ChangeStateIndex(_worldObject);
        }
        /// <summary>
        /// Records whose id marks them as from the scene are never removed from the lists. A record
        /// that is not in the list skips every step except the final inventory cleanup.
        /// </summary>
        public static void DestroyWorldObject(WorldObject _worldObject, bool _destroyGameObject = false)
        {
            if (!WorldObjectsIdHandler.IsWorldObjectFromScene(_worldObject.GetId()))
            {
                if (allWorldObjects.Remove(_worldObject))
                {
                    constructedWorldObjects.Remove(_worldObject);
                    itemsWorldObjects.Remove(_worldObject);
                    itemsPickablesWorldObjects.Remove(_worldObject);
                    if (_worldObject.HasLinkedInventory())
                    {
                        InventoriesHandler.DestroyInventory(_worldObject.GetLinkedInventoryId());
                    }
                    // Runs after removal and raises the counter again, so HasNewConstructed
                    // reports removals as well as additions.
                    ChangeStateIndex(_worldObject);
                    if (_worldObject.GetGroup() is GroupConstructible && 
                        ((GroupConstructible)_worldObject.GetGroup()).GetGroupUnitGeneration(DataConfig.WorldUnitType.Energy) != 0
                    ) {
                        Managers.GetManager<RequireEnergyHandler>().UpdateAllEnergyRequester();
                    }
                    if (_destroyGameObject && _worldObject.GetGameObject() != null)
                    {
                        UnityEngine.Object.Destroy(_worldObject.GetGameObject());
                    }
                }
            }
            // Runs for every call, including scene objects and records that were already gone.
            InventoriesHandler.RemoveFromInventoryWhenDeleted(_worldObject);
        }
        public static void DestroyWorldObjects(List<WorldObject> _worldObjects, bool _destroyGameObject = false)
        {
            foreach (WorldObject _worldObject in _worldObjects)
            {
                DestroyWorldObject(_worldObject, _destroyGameObject);
            }
        }
        /// <summary>
        /// Linear scan that returns the first match, or null.
        /// </summary>
        public static WorldObject GetWorldObjectViaId(int _id)
        {
            foreach (WorldObject wo in allWorldObjects)
            {
                if (wo.GetId() == _id)
                {
                    return wo;
                }
            }
            return null;
        }
        public static List<WorldObject> GetAllWorldObjects()
        {
            return allWorldObjects;
        }
        public static List<WorldObject> GetConstructedWorldObjects()
        {
            return constructedWorldObjects;
        }
        public static List<WorldObject> GetItemsWorldObjects()
        {
            return itemsWorldObjects;
        }
        public static List<WorldObject> GetPickablesByDronesWorldObjects()
        {
            return itemsPickablesWorldObjects;
        }
        /// <summary>
        /// Matches on the Group reference, not the group id.
        /// </summary>
        public static List<WorldObject> GetAllWorldObjectsOfGroup(Group _group)
        {
            List<WorldObject> allWorldObjectsOfGroup = new List<WorldObject>();
            foreach (WorldObject wo in allWorldObjects)
            {
                if (wo.GetGroup() == _group)
                {
                    allWorldObjectsOfGroup.Add(wo);
                }
            }
            return allWorldObjectsOfGroup;
        }
        public static List<WorldObject> GetWorldObjectsToSave()
        {
            List<WorldObject> allWorldObjectsToSave = new List<WorldObject>();
            foreach (WorldObject wo in allWorldObjects)
            {
                if (!wo.GetDontSaveMe())
                {
                    allWorldObjectsToSave.Add(wo);
                }
            }
            return allWorldObjectsToSave;
        }
        public static bool GetHasLoadedData()
        {
            return hasLoadedData;
        }
        public static bool GetHasInitiatedAllObjects()
        {
            return hasInitiatedAllObjects;
        }
        /// <summary>
        /// Unity's Vector3 == is approximate, so this returns the first object within a tiny
        /// distance, not only an exact match.
        /// </summary>
        public static WorldObject WorldObjectAtPosition(Vector3 _position)
        {
            foreach (WorldObject wo in allWorldObjects)
            {
                if (wo.GetPosition() == _position)
                {
                    return wo;
                }
            }
            return null;
        }
        /// <summary>
        /// Groups that are neither constructible nor item join no derived list, only
        /// allWorldObjects.
        /// </summary>
        private static void AddToSpecificLists(WorldObject _worldObject)
        {
            if (_worldObject.GetGroup() is GroupConstructible)
            {
                if (!WorldObjectsIdHandler.IsWorldObjectFromScene(_worldObject.GetId()))
                {
                    constructedWorldObjects.Add(_worldObject);
                }
            }
            else if (_worldObject.GetGroup() is GroupItem)
            {
                if (!WorldObjectsIdHandler.IsWorldObjectFromScene(_worldObject.GetId()))
                {
                    itemsWorldObjects.Add(_worldObject);
                }
                if (((GroupItem)_worldObject.GetGroup()).GetCanBePickedUpFromWorldByDrones())
                {
                    itemsPickablesWorldObjects.Add(_worldObject);
                }
            }
        }
        /// <summary>
        /// Matches on group id strings, across all objects or only non-scene constructed ones.
        /// </summary>
        public static bool HasObjectInWorldObjects(GroupData _groupData, bool _checkOnlyOnConstructed = false)
        {
            foreach (WorldObject wo in _checkOnlyOnConstructed ? constructedWorldObjects : allWorldObjects)
            {
                if (wo.GetGroup().GetId() == _groupData.id)
                {
                    return true;
                }
            }
            return false;
        }
        public static bool HasConstructedGroup(GroupData _groupData)
        {
            return HasObjectInWorldObjects(_groupData, true);
        }
        private static void ChangeStateIndex(WorldObject _worldObject)
        {
            if (_worldObject.GetGroup() is GroupConstructible && !WorldObjectsIdHandler.IsWorldObjectFromScene(_worldObject.GetId()))
            {
                stateConstructedObjectsIndex += 1;
            }
        }
        /// <summary>
        /// The caller keeps its own index. Holding 0 while the counter is 3 returns true and sets
        /// the index to 3; the next call returns false until another change.
        /// </summary>
        public static bool HasNewConstructed(ref float _previousKnownIndex)
        {
            if (stateConstructedObjectsIndex != _previousKnownIndex)
            {
                _previousKnownIndex = stateConstructedObjectsIndex;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Searches only the constructed list, so items and scene objects with inventories are
        /// never found.
        /// </summary>
        public static WorldObject GetWorldObjectForInventory(Inventory _inventory)
        {
            foreach (WorldObject wo in constructedWorldObjects)
            {
                if (wo.GetLinkedInventoryId() == _inventory.GetId())
                {
                    return wo;
                }
            }
            return null;
        }
    }
    
}
