/*
 * Holds per-inventory display flags; here only whether the move-all control appears.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class InventoryDisplayOptions
    {
        public bool showMoveAll { get; set; }
    }
}
