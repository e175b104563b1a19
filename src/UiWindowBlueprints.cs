/*
 * Shows how many blueprint chips the player carries and lets the player decode one to unlock a
 * group globally. OnOpen resolves the chip group and the active player's backpack inventory, then
 * counts specific chips (items that carry their own unlock target) before drawing. DecodeBlueprint
 * relies on those cached values, so it must run after OnOpen. A specific chip is used before a
 * generic one, and a generic chip is used only when the unlocking manager offers a group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiWindowBlueprints : UiWindow
    {
        public GameObject containerNeverUnlocked;
        public GameObject containerList;
        public GroupData groupBlueprint;
        public GridLayoutGroup containerChipsGrid;
        public List<GroupData> giveWhenAllUnlocked;
        public GameObject buttonsSwitch;

        private Group groupChip;
        private int specificChipsNumber;
        private Group lastSpecificChipFound;
        private Inventory playerInventory;

        
        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Blueprints;
            return uiIdentifier;
        }

        public override void OnOpen()
        {
            groupChip = GroupsHandler.GetGroupViaId(groupBlueprint.id);
            playerInventory = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerBackpack().GetInventory();
            SetSpecificChipsData();

            HandleDisplay();
            ShowBiomassButtons();
            
            base.OnOpen();
        }

        private void HandleDisplay()
        {
            // The displayed total is the generic chips in the backpack plus the specific chips
            // counted by SetSpecificChipsData; for example, 2 generic and 1 specific give 3.
            int _chipsNumber = playerInventory.GetWorldObjectsOfGroup(groupChip).Count;
            _chipsNumber += specificChipsNumber;

            if (_chipsNumber > 0)
            {
                containerNeverUnlocked.SetActive(false);
                containerList.SetActive(true);
                // Old icons are removed so that repeated opens don't stack images.
                GameObjects.DestroyAllChildren(containerChipsGrid.gameObject);
                
                for (int _i = 0; _i < _chipsNumber; _i++)
                {
                    // Caps the display at six icons (indices 0 to 5), so a player holding 10 chips
                    // still sees only six images.
                    if (_i > 5) break;
                    
                    GameObject _go = new GameObject("ImageChip");
                    Image _image = _go.AddComponent<Image>();
                    _image.sprite = groupBlueprint.icon;
                    _go.transform.SetParent(containerChipsGrid.transform);
                    _go.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            else
            {
                containerNeverUnlocked.SetActive(true);
                containerList.SetActive(false);
            }
        }

        private void ShowBiomassButtons()
        {
            // The switch buttons appear only once the world's biomass unit value is above zero.
            buttonsSwitch.SetActive(Managers.GetManager<WorldUnitsHandler>().GetUnit(DataConfig.WorldUnitType.Biomass).GetValue() > 0);

        }

        public void DecodeBlueprint()
        {
            containerNeverUnlocked.SetActive(false);
            containerList.SetActive(false);
            
            Group _unlockableGroup = Managers.GetManager<UnlockingHandler>().GetUnlockableGroup();
            // Specific chips take priority. The last one found by the inventory scan is removed
            // and its own target group is unlocked, without consulting the unlocking manager.
            if (specificChipsNumber > 0)
            {
                Managers.GetManager<UnlockingHandler>().PlayAudioOnDecode();
                playerInventory.RemoveItems(new List<Group>(){lastSpecificChipFound}, true);
                // The cast holds because lastSpecificChipFound is only ever assigned a GroupItem,
                // and it is non-null whenever specificChipsNumber is above zero.
                GroupsHandler.UnlockGroupGlobally(((GroupItem)lastSpecificChipFound).GetUnlocksGroup());
            }
            else if (_unlockableGroup != null)
            {
                Managers.GetManager<UnlockingHandler>().PlayAudioOnDecode();
                playerInventory.RemoveItems(new List<Group>(){ groupChip }, true);
                GroupsHandler.UnlockGroupGlobally(_unlockableGroup);
            }
            else
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_warn_no_more_chip_to_unlock", 3f);
            }
            
            // The window closes in every branch, including the warning case.
            CloseAll();
        }

        private void SetSpecificChipsData()
        {
            // Reset before the scan so that counts from a previous open don't carry over.
            specificChipsNumber = 0;
            lastSpecificChipFound = null;
            
            foreach (WorldObject _worldObject in playerInventory.GetInsideWorldObjects())
            {
                if (_worldObject.GetGroup() is GroupItem _groupItem)
                {
                    // Items without an unlock target are not counted as specific chips.
                    if (_groupItem.GetUnlocksGroup() == null) continue;
                    specificChipsNumber++;
                    lastSpecificChipFound = _groupItem;
                }
            }
        }

    }
}
