/*
 * Shows the player's backpack next to the equipment inventory, redrawing both on every open along
 * with the current token count. The token panel is visible only while trading is activated.
 */
using TMPro;
using UnityEngine;

namespace SpaceCraft
{
    public class UiWindowEquipment : UiWindow
    {
        public GameObject playerInventoryContainer;
        public GameObject equipmentInventoryContainer;
        public GameObject terraTokensContainer;
        public TextMeshProUGUI currentTokens;
        
        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Equipment;
            return uiIdentifier;
        }
        
        public override void OnOpen()
        {
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerBackpack().GetInventory().DisplayIn(playerInventoryContainer, false, false, false);
            // Only the third flag differs from the backpack call; it is set true for the equipment
            // inventory.
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerEquipment().GetInventory().DisplayIn(equipmentInventoryContainer, false, true, false);

            terraTokensContainer.SetActive(TokensHandler.GetIsTradingActivated());
            currentTokens.text = TokensHandler.GetTokensNumber().ToString();
            
            base.OnOpen();
        }
        
        public override void OnClose()
        {
            base.OnClose();
        }
    }
}
