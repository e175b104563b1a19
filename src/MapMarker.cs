/*
 * Sets the icon sprite this marker displays, replacing any earlier one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class MapMarker : MonoBehaviour
    {
        public Image iconContainer;

        public void SetIcon(Sprite _icon)
        {
            iconContainer.sprite = _icon;
        }
    }
}
