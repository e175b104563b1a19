/*
 * Maintains the static list of inventories in the world and creates, finds and destroys them by
 * id. New inventories get the next free id unless one is passed in. Destroying an inventory also
 * destroys the world objects inside it and detaches it from logistics. Slot clicks are routed
 * here: with a container-style window open, the item moves to the window's other inventory; with
 * the equipment window open, it is equipped or unequipped.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SpaceCraft
{
    public static class InventoriesHandler
    {
        private static List<Inventory> allWorldInventories;

        public static void SetAllWorldInventories(List<Inventory> _worldInventories)
        {
            allWorldInventories = _worldInventories;
        }

        public static List<Inventory> GetAllInventories()
        {
            return allWorldInventories;
        }
        public static Inventory CreateNewInventory(int _size, int _inventoryId = 0)
        {
            // An id of 0 means the id is assigned automatically. With existing ids 3, 7 and
            // 10000000, GetBiggestInventoryId returns 7 and the new inventory gets 8. A nonzero id
            // is used as given.
            Inventory _inventory = new Inventory(_inventoryId == 0 ? GetBiggestInventoryId()+1 : _inventoryId, _size);
            allWorldInventories.Add(_inventory);
            return _inventory;
        }
        public static Inventory GetInventoryById(int _inventoryId)
        {
            foreach (Inventory _inventory in allWorldInventories)
            {
                if (_inventoryId == _inventory.GetId())
                {
                    return _inventory;
                }
            }
            return null;
        }
        public static void DestroyInventory(int _inventoryId)
        {
            foreach (Inventory _inventory in allWorldInventories)
            {
                if (_inventoryId == _inventory.GetId())
                {
                    // The loop breaks right after removing, because continuing a foreach over a
                    // list that has just been modified would throw.
                    allWorldInventories.Remove(_inventory);
                    // The contents are destroyed along with the inventory. An id that is not found
                    // leaves everything untouched.
                    WorldObjectsHandler.DestroyWorldObjects(_inventory.GetInsideWorldObjects());
                    Managers.GetManager<LogisticManager>().RemoveInventoryFromLogistics(_inventory);
                    break;
                }
            }
        }
        private static int GetBiggestInventoryId()
        {
            int _bestId = 0;
            foreach (Inventory _inventory in allWorldInventories)
            {
                // Ids at or above 9999999 are skipped, so they never raise the next assigned id.
                // An empty world yields 0, which makes the first assigned id 1.
                if(_inventory.GetId() < 9999999 && _inventory.GetId() > _bestId)
                {
                    _bestId = _inventory.GetId();
                }
            }
            return _bestId;
        }
        public static void RemoveFromInventoryWhenDeleted(WorldObject _worldObject)
        {
            foreach (Inventory _inventory in allWorldInventories)
            {
                if (_inventory.GetInsideWorldObjects().Contains(_worldObject))
                {
                    _inventory.RemoveItem(_worldObject);
                    break;
                }
            }
        }

        public static void AnInventoryHasBeenClicked(Inventory _inventoryClicked, WorldObject _itemClicked)
        {
            DataConfig.UiType _uiOpened = Managers.GetManager<WindowsHandler>().GetOpenedUi();
            PlayerMainController _playerController = Managers.GetManager<PlayersManager>().GetActivePlayerController();

            // The cast below requires each of these three UI types to be backed by a
            // UiWindowContainer, which supplies the inventory opposite the clicked one.
            if(_uiOpened == DataConfig.UiType.Container ||
                _uiOpened == DataConfig.UiType.Genetics ||
                _uiOpened == DataConfig.UiType.GroupSelector)
            {
                UiWindowContainer _windowContainer = (UiWindowContainer)Managers.GetManager<WindowsHandler>().GetWindowViaUiId(_uiOpened);
                Inventory _toInventory = _windowContainer.GetOtherInventory(_inventoryClicked);
                if(_inventoryClicked != null && _toInventory != null)
                {
                    // Holding the accessibility key moves every item of the clicked item's group;
                    // otherwise only the clicked item moves.
                    if (_playerController.GetPlayerInputDispatcher().IsPressingAccessibilityKey())
                    {
                        TransferAllSameGroup(_inventoryClicked, _toInventory, _itemClicked);
                    }
                    else
                    {
                        TransferItem(_inventoryClicked, _toInventory, _itemClicked);
                    }
                }
            }
            
            if (_uiOpened == DataConfig.UiType.Equipment)
            {
                PlayerEquipment _equipment = _playerController.GetPlayerEquipment();
                PlayerBackpack _backpack = _playerController.GetPlayerBackpack();
                // A click inside the equipment inventory unequips the item, and a click in any
                // other inventory tries to equip it.
                if(_inventoryClicked == _equipment.GetInventory())
                {
                    _equipment.RemoveItemFromEquipment(_itemClicked);
                }
                else
                {
                    _equipment.AddItemInEquipment(_itemClicked);
                }
            }
        }

        private static void TransferItem(Inventory _fromInventory, Inventory _toInventory, WorldObject _item)
        {
            // The item leaves the source only after the target accepts it. A full target, an
            // unauthorized group or a duplicate therefore leaves the item where it was.
            if (_toInventory.AddItem(_item))
            {
                _fromInventory.RemoveItem(_item);
            }
        }

        private static void TransferAllSameGroup(Inventory _fromInventory, Inventory _toInventory, WorldObject _item)
        {
            // Walks the source list backwards because each transfer removes from that same list.
            // The clicked item itself matches and is moved too.
            for (int _i = _fromInventory.GetInsideWorldObjects().Count - 1; _i > -1; _i--)
            {
                WorldObject _worldObject = _fromInventory.GetInsideWorldObjects()[_i];
                if (_worldObject.GetGroup() == _item.GetGroup())
                {
                    TransferItem(_fromInventory, _toInventory, _worldObject);
                }
            }
        }
    }
}
