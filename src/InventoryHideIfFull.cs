/*
 * Shows one set of objects and hides another according to whether the associated inventory is
 * full, and plays a sound when its content changes. Full means the item count equals the inventory
 * size.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class InventoryHideIfFull : MonoBehaviour
    {
        public List<GameObject> objectsToHide;
        public List<GameObject> objectsToShow;
        public AudioSource audioOnFull;
        public AudioSource audioOnNotFull;

        private Inventory inventory;
        /// <summary>
        /// False until the first evaluation, so the check made from Start sets the objects without
        /// playing a sound.
        /// </summary>
        private bool hasInited;

        private void Start()
        {
            CheckInventory();
        }

        private void CheckInventory()
        {
            if (GetComponent<InventoryAssociated>() != null)
            {
                inventory = GetComponent<InventoryAssociated>().GetInventory();
                OnInventoryModified(null,false);
                // Removing before adding keeps a single handler when CheckInventory runs more than
                // once.
                inventory.inventoryContentModified -= OnInventoryModified;
                inventory.inventoryContentModified += OnInventoryModified;
            }
        }

        /// <summary>
        /// Re-reads the inventory from this object's InventoryAssociated rather than from the
        /// argument.
        /// </summary>
        public void SetHideIfFullInventory(Inventory _inventory)
        {
            CheckInventory();
        }

        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            bool fullInventory = (inventory.GetSize() == inventory.GetInsideWorldObjects().Count);
            foreach(GameObject g in objectsToHide)
            {
                if(g != null)
                {
                    g.SetActive(!fullInventory);
                }
            }
            foreach (GameObject g in objectsToShow)
            {
                if (g != null)
                {
                    g.SetActive(fullInventory);
                }
            }
            // After the first check a sound plays on every change, not only when fullness flips:
            // adding to a still-not-full inventory plays audioOnNotFull again.
            if(hasInited)
            {
                if (fullInventory && audioOnFull != null)
                {
                    audioOnFull.Play();
                }
                if (!fullInventory && audioOnNotFull != null)
                {
                    audioOnNotFull.Play();
                }
            }
            hasInited = true;
        }
    }
}
