/*
 * Fills one terraforming stage entry with an image, a name and an unlock value text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class TerraStageDisplayer : MonoBehaviour
    {
        public Image image;
        public TextMeshProUGUI nameText;
        public TextMeshProUGUI terraValue;
        
        public void SetTerraStageDisplay(Sprite _sprite, string _name, string _unlockValue)
        {
            image.sprite = _sprite;
            nameText.text = _name;
            terraValue.text = _unlockValue;
        }
    }
}
