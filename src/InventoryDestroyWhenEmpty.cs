/*
 * At Start, removes the deconstruct action from this object's children. It then watches an
 * inventory; once that inventory is empty, it destroys the associated world object and, 0.15
 * seconds later, closes all windows and destroys this GameObject.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class InventoryDestroyWhenEmpty : MonoBehaviour
    {
        private Inventory inventory;

        private void Start()
        {
            if(gameObject.GetComponentInChildren<ActionDeconstructible>() != null)
            {
                Destroy(gameObject.GetComponentInChildren<ActionDeconstructible>());
            }
        }

        public void SetReferenceInventory(Inventory _inventory)
        {
            inventory = _inventory;
            inventory.inventoryContentModified += OnInventoryModified;
        }

        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            // Checked on every modification, additions included, so only a change that leaves the
            // inventory empty triggers destruction.
            if (inventory.GetInsideWorldObjects().Count <= 0)
            {
                WorldObjectsHandler.DestroyWorldObject(GetComponent<WorldObjectAssociated>().GetWorldObject());
                Invoke("CloseAllWindows", 0.15f);
            }
        }

        private void CloseAllWindows()
        {
            Managers.GetManager<WindowsHandler>().CloseAllWindows();
            Destroy(gameObject);
        }
    }
}
