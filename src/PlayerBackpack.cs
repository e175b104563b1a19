/*
 * Holds the player's Inventory reference, which SetInventory stores and GetInventory returns
 * unchanged.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerBackpack : MonoBehaviour
    {
        private Inventory playerInventory;

        public Inventory GetInventory()
        {
            return playerInventory;
        }

        public void SetInventory(Inventory _playerInventory)
        {
            playerInventory = _playerInventory;
        }
    }
}
