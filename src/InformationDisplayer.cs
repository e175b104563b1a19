/*
 * Fills one information entry with text, an optional picture and an icon chosen by the information
 * type.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class InformationDisplayer : MonoBehaviour
    {
        public TextMeshProUGUI textPlaceHolder;
        public Image imageContainer;
        public Image iconContainer;

        public Sprite spriteDrop;
        public Sprite spriteInInventory;
        public Sprite spriteOutInventory;
        public Sprite spriteTutorial;
        
        public void SetDisplay(string _text, Sprite _sprite, DataConfig.UiInformationsType _uiInfoType)
        {
            textPlaceHolder.text = _text;
            
            if (_sprite != null)
            {
                imageContainer.sprite = _sprite;
            }
            else
            {
                // Without a sprite, the image is made fully transparent instead of being hidden.
                // The previous sprite stays assigned.
                imageContainer.color = new Color(0, 0, 0, 0);
            }

            // Information types not matched below leave the icon sprite unchanged.
            if (_uiInfoType == DataConfig.UiInformationsType.DropOnFloor)
            {
                iconContainer.sprite = spriteDrop;
            }
            else if (_uiInfoType == DataConfig.UiInformationsType.InInventory)
            {
                iconContainer.sprite = spriteInInventory;
            }
            else if (_uiInfoType == DataConfig.UiInformationsType.OutInventory)
            {
                iconContainer.sprite = spriteOutInventory;
            }
            else if (_uiInfoType == DataConfig.UiInformationsType.Tutorial)
            {
                iconContainer.sprite = spriteTutorial;
            }
        }
    }
}
