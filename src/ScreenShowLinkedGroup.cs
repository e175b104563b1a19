/*
 * Shows the image of the first group linked to a world object, and hides the image when the object
 * is null or has no linked groups.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class ScreenShowLinkedGroup : MonoBehaviour
    {
        public Image imageOnScreen;

        public void SetGroupSelectedImage(WorldObject _worldObject)
        {
            imageOnScreen.enabled = false;
            if (_worldObject == null || _worldObject.GetLinkedGroups() == null || _worldObject.GetLinkedGroups().Count <= 0)
            {
                return;
            }
            imageOnScreen.enabled = true;
            imageOnScreen.sprite = _worldObject.GetLinkedGroups()[0].GetImage();
        }

    }
}
