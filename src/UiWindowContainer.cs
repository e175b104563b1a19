/*
 * Shows two inventories side by side: the left one is drawn into playerInventoryContainer and the
 * right one into containerInventoryContainer. SetInventories stores both, and GetOtherInventory
 * later uses them to find the opposite side. Optional helpers show a loading indicator or the one
 * settings panel that matches a requested type. SetGeneticsData is an empty virtual hook for
 * subclasses.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class UiWindowContainer : UiWindow
    {
        public GameObject playerInventoryContainer;
        public GameObject containerInventoryContainer;
        public GroupLoadingDisplayer groupLoadingDisplayer;

        private Inventory inventoryLeft;
        protected Inventory inventoryRight;

        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Container;
            return uiIdentifier;
        }
        
        public override void OnOpen()
        {
            // The loading indicator starts hidden on each open; only SetGroupLoading shows it.
            if(groupLoadingDisplayer != null) groupLoadingDisplayer.gameObject.SetActive(false);
            base.OnOpen();
        }

        public void SetInventories(Inventory _inventoryLeft, Inventory _inventoryRight, bool _isObjectFromScene)
        {
            inventoryLeft = _inventoryLeft;
            inventoryRight = _inventoryRight;

            _inventoryLeft.DisplayIn(playerInventoryContainer, true, false, false);
            // The last display flag is false when the object came from the scene and true
            // otherwise.
            _inventoryRight.DisplayIn(containerInventoryContainer, true, true, _isObjectFromScene ? false : true);
        }
        
        public void SetGroupLoading(bool _show, Group _group, bool _rotate)
        {
            if (groupLoadingDisplayer == null) return;
            
            groupLoadingDisplayer.gameObject.SetActive(_show);
            groupLoadingDisplayer.SetDisplayLoadingGroup(_group, _rotate);
        }

        public void SetSettingsData(WorldObject _relatedWorldObject, DataConfig.UiSettingType _uiSettingType)
        {
            // Inactive children are included so that panels hidden on an earlier call can still be
            // found.
            UiContainerSetting[] _uiContainerSettings = GetComponentsInChildren<UiContainerSetting>(true);
            foreach (UiContainerSetting _uiContainerSetting in _uiContainerSettings)
            {
                // Every panel is hidden first. Only panels of the requested type are then shown
                // and bound to the object, so several matching panels would all appear.
                _uiContainerSetting.gameObject.SetActive(false);
                if (_uiContainerSetting.GetSettingType() == _uiSettingType)
                {
                    _uiContainerSetting.gameObject.SetActive(true);
                    _uiContainerSetting.SetUiSettingWorldObject(_relatedWorldObject);
                }
            }
        }

        public virtual void SetGeneticsData(WorldObject _worldObject, DataConfig.CraftableIn _craftableIdentifier)
        {
            
        }

        public Inventory GetOtherInventory(Inventory _inventory)
        {
            // Any inventory other than the left one, including null or an unrelated inventory,
            // maps to the left; only passing the left inventory returns the right.
            if (_inventory != inventoryLeft)
            {
                return inventoryLeft;
            }

            return inventoryRight;
        }
        
        public override void OnClose()
        {
            base.OnClose();
        }
    }
}
