/*
 * Applies the fuse items in an optimizer's inventory to the nearest machines within range. Unit
 * fuses add a per-unit generation multiplier to constructed objects that generate that unit, and
 * production fuses speed up MachineGenerator components. Every change is recorded as an object and
 * fuse pair so it can be subtracted again. Whenever the inventory changes, or a qualifying
 * constructible is instantiated nearby, all recorded changes are undone and then reapplied from
 * scratch. SetOptimizerInventory must be called first: it wires the events, builds the fuse lookup
 * and starts the first application once all world objects exist.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SpaceCraft
{
    public class MachineOptimizer : MonoBehaviour
    {
        public float range = 15;
        /// <summary>
        /// Each fuse affects at most this many machines, nearest first; with 5 and eight machines
        /// in range, the three farthest get nothing from that fuse.
        /// </summary>
        public int maxWorldObjectPerFuse = 5;
        public GameObject pointerOnHover;
        public Material materialOnHover;

        /// <summary>
        /// Maps each unit fuse subcategory to the world unit it boosts; FuseProduction is not in it
        /// and goes through the generator path instead.
        /// </summary>
        private Dictionary<DataConfig.ItemSubCategory, DataConfig.WorldUnitType> fuseCategoryToWorldUnit = new Dictionary<DataConfig.ItemSubCategory, DataConfig.WorldUnitType>();
        /// <summary>
        /// Parallel lists: entry i of the fuse groups is the fuse applied to entry i of the
        /// objects, and RemovePreviouslySetWorldObjects relies on that pairing to undo each change.
        /// A machine reached by two fuses appears twice.
        /// </summary>
        private List<WorldObject> modifiedWorldObjects = new List<WorldObject>();
        private List<GroupItem> fuseGroupsForWorldObjects = new List<GroupItem>();
        private Inventory inventory;
        private ActionnableChangeMaterialsOfWorldObjects actionnableChangeMaterialsOfWorldObjects;
        private ActionnablePointWorldObjects actionnablePointWorldObjects;


        public void SetOptimizerInventory(Inventory _inventory)
        {
            inventory = _inventory;
            inventory.inventoryContentModified += OnInventoryModified;
            fuseCategoryToWorldUnit[DataConfig.ItemSubCategory.FusePressure] = DataConfig.WorldUnitType.Pressure;
            fuseCategoryToWorldUnit[DataConfig.ItemSubCategory.FuseOxygen] = DataConfig.WorldUnitType.Oxygen;
            fuseCategoryToWorldUnit[DataConfig.ItemSubCategory.FuseHeat] = DataConfig.WorldUnitType.Heat;
            fuseCategoryToWorldUnit[DataConfig.ItemSubCategory.FusePlants] = DataConfig.WorldUnitType.Plants;
            fuseCategoryToWorldUnit[DataConfig.ItemSubCategory.FuseEnergy] = DataConfig.WorldUnitType.Energy;
            // These components receive the list of modified objects, so hovering the optimizer
            // highlights and points at them.
            actionnableChangeMaterialsOfWorldObjects = gameObject.AddComponent<ActionnableChangeMaterialsOfWorldObjects>();
            actionnableChangeMaterialsOfWorldObjects.SetMaterialWhenHovering(materialOnHover);
            actionnablePointWorldObjects = gameObject.AddComponent<ActionnablePointWorldObjects>();
            actionnablePointWorldObjects.SetPointerGameObject(pointerOnHover);
            WorldObjectsHandler.onConstructibleInstantiated += OnConstructibleInstantiated;
            // The first application waits for all world objects to be initiated, because it
            // searches constructed objects by position.
            WaitBeforeInit();
        }

        private void WaitBeforeInit() 
        {
            if (WorldObjectsHandler.GetHasInitiatedAllObjects() == true)
            {
                ChangeMultiplierDependingOnFuses(true);
                return;
            }
            // Re-invoked by name every half second until WorldObjectsHandler reports that all
            // objects are initiated.
            Invoke("WaitBeforeInit", 0.5f);
        }

        /// <summary>
        /// Only adds multipliers and never removes earlier ones, so every call after the initial
        /// one is preceded by RemovePreviouslySetWorldObjects; otherwise each machine would be
        /// boosted again.
        /// </summary>
        private void ChangeMultiplierDependingOnFuses(bool _isInit = false)
        {
            List<WorldObject> worldObjects = inventory.GetInsideWorldObjects();

            foreach (WorldObject worldObject in worldObjects)
            {
                GroupItem groupItem = (GroupItem)worldObject.GetGroup();
                if (fuseCategoryToWorldUnit.ContainsKey(groupItem.GetItemSubCategory()) == true)
                {
                    DataConfig.WorldUnitType worldUnitType = fuseCategoryToWorldUnit[groupItem.GetItemSubCategory()];
                    List<WorldObject> machinesForUnitOrdered = GetWorldObjectsOfMachines(worldUnitType);
                    ApplyMultiplierToWorldObjects(machinesForUnitOrdered, groupItem, maxWorldObjectPerFuse);
                    // Forces the unit to reset its values after its generation multipliers change.
                    Managers.GetManager<WorldUnitsHandler>().GetUnit(worldUnitType).ForceResetValues();
                }
                else if (groupItem.GetItemSubCategory() == DataConfig.ItemSubCategory.FuseProduction)
                {
                    List<WorldObject> machinesGenerators = GetWorldObjectsOfGenerators();
                    ApplyMultiplierToGenerators(machinesGenerators, groupItem, maxWorldObjectPerFuse);
                }
            }
            actionnableChangeMaterialsOfWorldObjects.SetWorldObjectsToChange(modifiedWorldObjects);
            actionnablePointWorldObjects.SetWorldObjectsToPoint(modifiedWorldObjects); 
            // The energy update receives true except during the initial application.
            Managers.GetManager<RequireEnergyHandler>().UpdateAllEnergyRequester(!_isInit); 
        }

        /// <summary>
        /// Keeps constructed objects that are not at Vector3.zero, generate the unit, and lie
        /// within range, ordered nearest first.
        /// </summary>
        private List<WorldObject> GetWorldObjectsOfMachines(DataConfig.WorldUnitType _worldUnitType) // Order by distance depending on holder
        {
            return WorldObjectsHandler.GetConstructedWorldObjects()
                    .Where(q => q.GetPosition() != Vector3.zero && q.HasUnitGeneration() && Vector3.Distance(q.GetPosition(), gameObject.transform.position) <= range && ((GroupConstructible)q.GetGroup()).GetGroupUnitGeneration(_worldUnitType) > 0)
                    .OrderBy(x => Vector3.Distance(x.GetPosition(), gameObject.transform.position))
                    .ToList();
        }

        private List<WorldObject> GetWorldObjectsOfGenerators() // Order by distance depending on holder
        {
            List<WorldObject> worldObjectsHaving = new List<WorldObject>();
            // Filters by position and range and sorts by distance before keeping only objects
            // whose GameObject has a MachineGenerator, so the result stays nearest first.
            List<WorldObject> worldObjectsHavingNotOrdered = WorldObjectsHandler.GetConstructedWorldObjects()
                    .Where(q => q.GetPosition() != Vector3.zero && Vector3.Distance(q.GetPosition(), gameObject.transform.position) <= range)
                    .OrderBy(x => Vector3.Distance(x.GetPosition(), gameObject.transform.position))
                    .ToList();
            foreach (WorldObject worldObject in worldObjectsHavingNotOrdered)
            {
                if (worldObject.GetGameObject() != null && worldObject.GetGameObject().GetComponent<MachineGenerator>() != null)
                {
                    worldObjectsHaving.Add(worldObject);
                }
            }
            return worldObjectsHaving;
        }

        /// <summary>
        /// Stops after _numberOfMachines entries; a fuse with group value 20 adds 0.2 to each
        /// chosen generator's speed multiplier.
        /// </summary>
        private void ApplyMultiplierToGenerators(List<WorldObject> _machinesGenerators, GroupItem _fuseGroup, int _numberOfMachines)
        {
            for (int i = 0; i < _machinesGenerators.Count; i++)
            {
                if (i == _numberOfMachines)
                {
                    break;
                }
                WorldObject worldObjectToSet = _machinesGenerators[i];
                worldObjectToSet.GetGameObject().GetComponent<MachineGenerator>().AddToGenerationSpeedMultiplier(_fuseGroup.GetGroupValue() / 100f);
                modifiedWorldObjects.Add(worldObjectToSet);
                fuseGroupsForWorldObjects.Add(_fuseGroup);
            }
        }

        private void ApplyMultiplierToWorldObjects(List<WorldObject> _machinesForUnitOrdered, GroupItem _fuseGroup, int _numberOfMachines)
        {
            for (int i = 0; i < _machinesForUnitOrdered.Count; i++)
            {
                if (i == _numberOfMachines)
                {
                    break;
                }
                WorldObject worldObjectToSet = _machinesForUnitOrdered[i];
                DataConfig.WorldUnitType worldUnitType = fuseCategoryToWorldUnit[_fuseGroup.GetItemSubCategory()];
                // The fuse's multiplier for this unit is a percentage: 25 becomes 0.25 added to
                // the object's multiplier for that unit.
                float multiplierApplied = _fuseGroup.GetGroupUnitMultiplier(worldUnitType);                    
                worldObjectToSet.AddUnitGenerationMultiplier(worldUnitType, multiplierApplied / 100);
                modifiedWorldObjects.Add(worldObjectToSet);
                fuseGroupsForWorldObjects.Add(_fuseGroup);
            }
        }

        /// <summary>
        /// Subtracts exactly what the Apply methods added, reading the same fuse values, then
        /// clears both lists; for a production fuse of value 20 the generator gets -0.2.
        /// </summary>
        private void RemovePreviouslySetWorldObjects()
        {
            for (int i = 0; i < modifiedWorldObjects.Count; i++)
            {
                WorldObject worldObject = modifiedWorldObjects[i];
                GroupItem groupItem = fuseGroupsForWorldObjects[i];
                if (fuseCategoryToWorldUnit.ContainsKey(groupItem.GetItemSubCategory()) == true)
                {
                    DataConfig.WorldUnitType worldUnitType = fuseCategoryToWorldUnit[groupItem.GetItemSubCategory()];
                    float multiplierApplied = groupItem.GetGroupUnitMultiplier(worldUnitType);                   
                    worldObject.AddUnitGenerationMultiplier(worldUnitType, (multiplierApplied / 100) * -1);
                    Managers.GetManager<WorldUnitsHandler>().GetUnit(worldUnitType).ForceResetValues();
                }
                else if (groupItem.GetItemSubCategory() == DataConfig.ItemSubCategory.FuseProduction)
                {
                    worldObject.GetGameObject().GetComponent<MachineGenerator>().AddToGenerationSpeedMultiplier((groupItem.GetGroupValue() / 100f) * -1);
                }
            }
            modifiedWorldObjects.Clear();
            fuseGroupsForWorldObjects.Clear();
        }

        public float GetRange()
        {
            return range;
        }
        public int GetMaxMachinesPerFuse()
        {
            return maxWorldObjectPerFuse;
        }

        /// <summary>
        /// Only an instantiation that can change the result triggers a full undo and reapply: it
        /// must be away from the origin, generate units, and lie within range. A new object without
        /// unit generation therefore does not trigger a refresh.
        /// </summary>
        private void OnConstructibleInstantiated(WorldObject _worldObjectCreated)
        {
            if (gameObject == null)
            {
                return;
            }
            if (_worldObjectCreated.GetPosition() == Vector3.zero)
            {
                return;
            }
            if (_worldObjectCreated.HasUnitGeneration() == false)
            {
                return;
            }
            if (Vector3.Distance(_worldObjectCreated.GetPosition(), gameObject.transform.position) > range)
            {
                return;
            }
            RemovePreviouslySetWorldObjects();
            ChangeMultiplierDependingOnFuses();
        }

        /// <summary>
        /// Hover visuals are switched off before the lists change and back on afterwards, so they
        /// show the new set of modified objects.
        /// </summary>
        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            actionnableChangeMaterialsOfWorldObjects.OnHoverOut();
            actionnablePointWorldObjects.OnHoverOut();
            RemovePreviouslySetWorldObjects();
            ChangeMultiplierDependingOnFuses();
            actionnableChangeMaterialsOfWorldObjects.OnHover();
            actionnablePointWorldObjects.OnHover();
        }

        /// <summary>
        /// Unsubscribes from the static event and the inventory event, so a destroyed optimizer is
        /// no longer called back.
        /// </summary>
        private void OnDestroy()
        {
            if (WorldObjectsHandler.onConstructibleInstantiated != null)
            {
                WorldObjectsHandler.onConstructibleInstantiated -= OnConstructibleInstantiated;
            }
            if (inventory != null)
            {
                inventory.inventoryContentModified -= OnInventoryModified;
            }            
        }
    }
}
