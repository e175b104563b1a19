/*
 * Shows one inventory slot for a world object: its group image, hover info and scaling, an
 * optional drop icon, and lock progress. Update polls the object's lock stage and draws it as fill
 * on the lock icon. When the object becomes locked in the inventory, the slot is dimmed and a lock
 * overlay appears, after which polling stops. EnableRefreshDisplay turns polling back on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class InventoryBlock : MonoBehaviour
    {
        public Image groupImage;
        public Image lockBigIcon;
        public Image authorizedIcon;
        public GameObject lockedImage;
        public GameObject dropIcon;
        public GameObject logisticIcon;

        private WorldObject worldObject;
        
        void Start()
        {
            SetLockingStatus(0);
            lockedImage.SetActive(false);
            dropIcon.SetActive(false);
        }

        public void SetDisplay(WorldObject _worldObject, GroupInfosDisplayerBlocksSwitches _infosDisplayerBlockSwitches, bool _showDropIcon)
        {
            // Start is called explicitly to clear the lock fill, the lock overlay and the drop
            // icon before the new object's state is applied.
            Start();
            worldObject = _worldObject;
            groupImage.sprite = worldObject.GetGroup().GetImage();
            // Full opacity undoes the dimming that LockBlock may have applied earlier.
            groupImage.color = new Color(1, 1, 1, 1);
            gameObject.AddComponent<EventHoverShowGroup>().SetHoverGroupEvent(worldObject.GetGroup(), _infosDisplayerBlockSwitches);
            gameObject.AddComponent<EventHoverIncrease>().SetHoverGroupEvent();
            dropIcon.SetActive(_showDropIcon);
            if (_showDropIcon)
            {
                // The drop icon is tied to this block's hover through EventHoverShowHide and also
                // scales up when hovered.
                gameObject.AddComponent<EventHoverShowHide>().SetHoverShowHide(new System.Collections.Generic.List<GameObject> {dropIcon});
                dropIcon.AddComponent<EventHoverIncrease>().SetHoverGroupEvent();
            }
            authorizedIcon.gameObject.SetActive(false);
        }
        
        public void SetAuthorizedGroupIcon(Sprite _authorizedGroupSprite)
        {
            if (_authorizedGroupSprite != null)
            {
                authorizedIcon.gameObject.SetActive(true);
                authorizedIcon.sprite = _authorizedGroupSprite;
            }
            else
            {
                authorizedIcon.gameObject.SetActive(false);
            }
        }

        public GameObject GetDropIcon()
        {
            return dropIcon;
        }

        void Update()
        {
            // With no object, or a lock stage of 0, there is nothing to animate, so this component
            // disables itself until EnableRefreshDisplay is called.
            if(worldObject == null || worldObject.GetLockStage() == 0)
            {
                enabled = false;
                return;
            }

            if (worldObject.GetIsLockedInInventory())
            {
                LockBlock();
                enabled = false;
                return;
            }
            // The lock stage is used directly as the icon's fill amount, so it is read as a value
            // from 0 to 1.
            SetLockingStatus(worldObject.GetLockStage());
        }

        public void EnableRefreshDisplay()
        {
            enabled = true;
        }

        private void LockBlock()
        {
            // Half alpha dims the item image beneath the lock overlay.
            groupImage.color = new Color(1, 1, 1, 0.5f);
            lockedImage.SetActive(true);
        }

        public void SetLockingStatus(float _fillAmount)
        {
            lockBigIcon.fillAmount = _fillAmount;
        }
        
        public void SetLogisticStatus(bool _isActive)
        {
            logisticIcon.SetActive(_isActive);
        }
    }
}
