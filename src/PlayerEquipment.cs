/*
 * Moves items between the player's backpack inventory and a separate equipment inventory, and
 * applies or removes each equipped item's effect on other player components. InitEquipment allows
 * only Equipment-category groups into the equipment inventory, then replays the effects of items
 * already inside it. AddItemInEquipment and RemoveItemFromEquipment move one object and then call
 * UpdateAfterEquipmentChange, which switches on the item's equipable type. At most one item of
 * each equipable type can be equipped. SetInventory must run before the other public methods,
 * because each of them reads equipmentInventory; the backpack inventory is fetched from
 * PlayerBackpack on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerEquipment : MonoBehaviour
    {
        private EquipmentDisplayer equipmentDisplayer;
        private Inventory playerInventory;
        private Inventory equipmentInventory;

        /// <summary>
        /// Flags set by UpdateAfterEquipmentChange when chips are equipped or removed, and read
        /// through the getters at the end of the class.
        /// </summary>
        private bool hasCleanConstructionChip;
        private bool hasCompassChip;
        private bool hasDeconstructT2;
        private bool hasMapChip;

        // need inventory of backpack to have all the items to add to equipment
        public void InitEquipment()
        {
            // Every known item group is scanned, but only Equipment-category groups are
            // authorized, so other items cannot enter the equipment inventory.
            List<GroupItem> inventoryEquipmentItems = GroupsHandler.GetGroupsItem();
            foreach (GroupItem equipableGroupItem in inventoryEquipmentItems)
            {
                if (equipableGroupItem.GetItemCategory() == DataConfig.ItemCategory.Equipment)
                {
                    equipmentInventory.AddAuthorizedGroup(equipableGroupItem);
                }
            }

            // ask inventory for current items and update them--------------
            UpdateOnFirstEquipmentInit();
        }

        public void SetInventory(Inventory _equipmentInventory)
        {
            this.equipmentInventory = _equipmentInventory;
        }

        public Inventory GetInventory()
        {
            return equipmentInventory;
        }

        /// <summary>
        /// Caches the backpack inventory on first call; later calls return at once.
        /// </summary>
        private void DefinePlayerInventory()
        {
            if (playerInventory != null)
            {
                return;
            }

            playerInventory = gameObject.GetComponent<PlayerBackpack>().GetInventory();
        }

        public bool AddItemInEquipment(WorldObject worldObject)
        {
            // Constructibles are refused before the cast to GroupItem below.
            if (worldObject.GetGroup() is GroupConstructible)
            {
                return false;
            }

            DefinePlayerInventory();
            GroupItem groupItemClicked = (GroupItem)worldObject.GetGroup();
            // True when an item with the same equipable type is already equipped; the new item
            // then stays in the backpack and the method returns false.
            bool itemStaysInInventory = HasSameEquipableTypeItemInEquipment(groupItemClicked);
            // The object is added to equipment before it is removed from the backpack, so a
            // refused add (AddItem returns false) leaves it where it was.
            if (!itemStaysInInventory && equipmentInventory.AddItem(worldObject))
            {
                playerInventory.RemoveItem(worldObject);
                UpdateAfterEquipmentChange(worldObject, true);
                return true;
            }

            return false;
        }

        public void RemoveItemFromEquipment(WorldObject worldObject)
        {
            DefinePlayerInventory();

            // Objects that are not equipped are ignored.
            if (!equipmentInventory.GetInsideWorldObjects().Contains(worldObject))
            {
                return;
            }

            // If the backpack refuses the object, it stays equipped and no effect is removed.
            if (playerInventory.AddItem(worldObject))
            {
                equipmentInventory.RemoveItem(worldObject);
                UpdateAfterEquipmentChange(worldObject, false);
            }
        }

        private bool HasSameEquipableTypeItemInEquipment(GroupItem groupItemClicked)
        {
            foreach (WorldObject worldObject in equipmentInventory.GetInsideWorldObjects())
            {
                // Compares by equipable type, not by group, so two different items of one type
                // block each other.
                if (((GroupItem)worldObject.GetGroup()).GetEquipableType() == groupItemClicked.GetEquipableType())
                {
                    return true;
                }
            }

            return false;
        }

        private void UpdateOnFirstEquipmentInit()
        {
            foreach (var worldObject in equipmentInventory.GetInsideWorldObjects())
            {
                // Passes _isFirstInit so the backpack and equipment size changes are skipped;
                // every other effect is applied again for each equipped object.
                UpdateAfterEquipmentChange(worldObject, true, true);
            }
        }

        // Update equippable confiugurations on equipment Add / remove
        private void UpdateAfterEquipmentChange(WorldObject _worldObject, bool _hasBeenAdded, bool _isFirstInit = false)
        {
            GroupItem _groupItem = (GroupItem)_worldObject.GetGroup();
            // Overflowing objects are dropped at this distance along the player's aim ray.
            float distanceToDrop = 0.7f;

            switch (_groupItem.GetEquipableType())
            {
                case DataConfig.EquipableType.BackpackIncrease:
                    if (!_isFirstInit)
                    {
                        if (_hasBeenAdded)
                        {
                            // Example: backpack size 20 and group value 10 gives 30 on equip;
                            // unequipping sets it back to 20, and objects beyond the new size are
                            // dropped at the aim point.
                            playerInventory.SetSize(playerInventory.GetSize() + _groupItem.GetGroupValue());
                        }

                        if (!_hasBeenAdded)
                        {
                            playerInventory.SetSize(playerInventory.GetSize() - _groupItem.GetGroupValue());
                        }

                        Vector3 dropBackpackPoint = gameObject.GetComponent<PlayerAimController>().GetAimRay().GetPoint(distanceToDrop);
                        playerInventory.DropObjectsIfNotEnoughSpace(dropBackpackPoint);
                    }

                    break;

                case DataConfig.EquipableType.EquipmentIncrease:
                    if (!_isFirstInit)
                    {
                        if (_hasBeenAdded)
                        {
                            equipmentInventory.SetSize(equipmentInventory.GetSize() + _groupItem.GetGroupValue());
                        }

                        if (!_hasBeenAdded)
                        {
                            equipmentInventory.SetSize(equipmentInventory.GetSize() - _groupItem.GetGroupValue());
                        }

                        Vector3 dropEquipmentPoint = gameObject.GetComponent<PlayerAimController>().GetAimRay().GetPoint(distanceToDrop);
                        // Equipment objects dropped after the shrink have their effects removed
                        // one by one; if a dropped object is itself an EquipmentIncrease, this
                        // recursion shrinks the inventory again.
                        List<WorldObject> itemsWereDrop = equipmentInventory.DropObjectsIfNotEnoughSpace(dropEquipmentPoint);
                        foreach (var itemDrop in itemsWereDrop)
                        {
                            UpdateAfterEquipmentChange(itemDrop, false);
                        }
                    }
                    break;

                case DataConfig.EquipableType.OxygenTank:
                    // The oxygen maximum is rebuilt from the whole equipment inventory, so the
                    // same call handles both adding and removing a tank.
                    gameObject.GetComponent<PlayerGaugesHandler>().UpdateGaugesDependingOnEquipment(equipmentInventory);
                    break;

                case DataConfig.EquipableType.AirFilter:
                    // The rebreather flag is likewise recomputed from the inventory contents
                    // rather than from _hasBeenAdded.
                    gameObject.GetComponent<PlayerGaugesHandler>().SetHasRebreather(equipmentInventory);
                    break;

                case DataConfig.EquipableType.MultiToolLight:
                    PlayerMultitool playerMultitool = gameObject.GetComponent<PlayerMultitool>();
                    if (_hasBeenAdded)
                    {
                        playerMultitool.SetCanUseLight(true, _groupItem.GetGroupValue());
                    }

                    if (!_hasBeenAdded)
                    {
                        playerMultitool.SetCanUseLight(false, _groupItem.GetGroupValue());
                    }

                    break;

                case DataConfig.EquipableType.MultiToolDeconstruct:
                    PlayerMultitool pMultitoolForDeconstruct = gameObject.GetComponent<PlayerMultitool>();
                    if (_hasBeenAdded)
                    {
                        pMultitoolForDeconstruct.AddEnabledState(DataConfig.MultiToolState.Deconstruct);
                    }

                    if (!_hasBeenAdded)
                    {
                        pMultitoolForDeconstruct.RemoveEnabledState(DataConfig.MultiToolState.Deconstruct);
                    }
                    // Only a deconstruct item with group value 2 changes the tier-2 flag; removing
                    // it sets the flag back to false.
                    if (_groupItem.GetGroupValue() == 2)
                    {
                        hasDeconstructT2 = _hasBeenAdded;
                    }


                    break;

                case DataConfig.EquipableType.MultiToolBuild:
                    PlayerMultitool pMultitoolForConstruct = gameObject.GetComponent<PlayerMultitool>();
                    if (_hasBeenAdded)
                    {
                        pMultitoolForConstruct.AddEnabledState(DataConfig.MultiToolState.Build);
                    }

                    if (!_hasBeenAdded)
                    {
                        pMultitoolForConstruct.RemoveEnabledState(DataConfig.MultiToolState.Build);
                    }

                    break;

                case DataConfig.EquipableType.MultiToolMineSpeed:
                    PlayerMultitool pMultitoolForSpeedMine = gameObject.GetComponent<PlayerMultitool>();
                    if (_hasBeenAdded)
                    {
                        // The group value becomes the mine time reducer; unequipping resets it to
                        // 0.
                        pMultitoolForSpeedMine.GetMultiToolMine().SetMineTimeReducer(_groupItem.GetGroupValue());
                    }

                    if (!_hasBeenAdded)
                    {
                        pMultitoolForSpeedMine.GetMultiToolMine().SetMineTimeReducer(0);
                    }

                    break;

                case DataConfig.EquipableType.BootsSpeed:

                    if (_hasBeenAdded)
                    {
                        // The group value is the move speed change percentage; 0 on removal.
                        gameObject.GetComponent<PlayerMovable>().SetMoveSpeedChangePercentage(_groupItem.GetGroupValue());
                    }

                    if (!_hasBeenAdded)
                    {
                        gameObject.GetComponent<PlayerMovable>().SetMoveSpeedChangePercentage(0);
                    }

                    break;

                case DataConfig.EquipableType.Jetpack:

                    if (_hasBeenAdded)
                    {
                        // The group value is divided by 100, so a value of 150 gives a jetpack
                        // factor of 1.5; removal sets it to 0.
                        gameObject.GetComponent<PlayerMovable>().SetJetpackFactor(_groupItem.GetGroupValue() / 100f);
                    }

                    if (!_hasBeenAdded)
                    {
                        gameObject.GetComponent<PlayerMovable>().SetJetpackFactor(0);
                    }

                    break;

                case DataConfig.EquipableType.CompassHUD:
                    // The compass flag and the compass canvas are switched on and off together.
                    hasCompassChip = _hasBeenAdded;
                    Managers.GetManager<CanvasCompass>().SetStatus(_hasBeenAdded);
                    break;

                case DataConfig.EquipableType.MultiToolCleanConstruction:
                    hasCleanConstructionChip = _hasBeenAdded;
                    break;

                case DataConfig.EquipableType.MapChip:
                    hasMapChip = _hasBeenAdded;
                    break;
            }
        }

        /// <summary>
        /// Read by other components to test whether the clean construction chip is equipped.
        /// </summary>
        public bool GetHasCleanConstructionChip()
        {
            return this.hasCleanConstructionChip;
        }

        public bool GetHasCompassChip()
        {
            return this.hasCompassChip;
        }

        public bool GetHasDeconstructT2()
        {
            return this.hasDeconstructT2;
        }

        public bool GetHasMapChip()
        {
            return this.hasMapChip;
        }
    }
}
