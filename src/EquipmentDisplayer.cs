/*
 * Unity UI component that, at Start, fetches the active player's equipment and hands its inventory
 * contents to RefreshDisplayer, and removes a world object from that equipment when an image click
 * callback delivers it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class EquipmentDisplayer : MonoBehaviour
    {
        public Image imageContainerBottles;
        private PlayerEquipment playerEquipment;

        void Start() {
            PlayerMainController _player = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            // Without an active player the method exits here and playerEquipment stays unset.
            if (_player == null) { return; }
            playerEquipment = _player.GetPlayerEquipment();
            RefreshDisplayer(playerEquipment.GetInventory().GetInsideWorldObjects());
        }

        public void RefreshDisplayer(List<WorldObject> equipmentsInEquipment) {
        }

        void OnImageClicked(EventTriggerCallbackData _eventTriggerCallbackData) {
            playerEquipment.RemoveItemFromEquipment(_eventTriggerCallbackData.worldObject);
        }
    }

}
