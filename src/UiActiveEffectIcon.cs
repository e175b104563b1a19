/*
 * Shows an active effect's icon over a fill background. SetImage starts the background full, and
 * SetDurationAmount sets the remaining fill afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiActiveEffectIcon : MonoBehaviour
    {
        public Image iconImage;
        public Image iconCompletionBackground;

        public void SetImage(Sprite _sprite)
        {
            iconImage.sprite = _sprite;
            iconCompletionBackground.fillAmount = 100f;
        }

        public void SetDurationAmount(float _fillAmount)
        {
            iconCompletionBackground.fillAmount = _fillAmount;
        }
    }
}
