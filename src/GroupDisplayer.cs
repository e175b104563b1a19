/*
 * Draws one group as a tile made of an image, a background, a fill bar, an optional name and a
 * lock overlay. SetGroupAndUpdateDisplay resets all of these together, while SetLockedDisplay and
 * SetFillLevel each change one part afterwards.
 */
using static SpaceCraft.DataConfig;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class GroupDisplayer : MonoBehaviour
    {
        public Image image;

        public Image background;

        public Image fill;

        public TextMeshProUGUI nameText;

        public GameObject ifLocked;

        /// <summary>
        /// A greyed tile keeps the background's RGB and drops its alpha to 0.4, then tints the
        /// image. A null group keeps the previous sprite but makes the image fully transparent. The
        /// name appears only when it is requested and the group exists.
        /// </summary>
        public void SetGroupAndUpdateDisplay(Group _group, bool _greyed = false, bool _showName = false, bool _isLocked = false)
        {
            if (_group != null)
            {
                image.sprite = _group.GetImage();
            }
            if (_greyed)
            {
                background.color = new Color(background.color.r, background.color.g, background.color.b, 0.4f);
                image.color = new Color(30f, 30f, 30f, 0.35f);
            }
            else
            {
                background.color = new Color(1f, 1f, 1f, 1f);
                image.color = new Color(1f, 1f, 1f, 1f);
            }
            ifLocked.SetActive(_isLocked);
            if (_showName && _group != null)
            {
                nameText.text = Readable.GetGroupName(_group);
            }
            else
            {
                nameText.text = "";
            }
            if (_group == null)
            {
                image.color = new Color(0f, 0f, 0f, 0f);
            }
            // The fill always restarts at zero, so any progress has to be set again through
            // SetFillLevel after each call.
            SetFillLevel(0f);
        }

        /// <summary>
        /// Also resets both colors to opaque white, which clears a greyed look left by
        /// SetGroupAndUpdateDisplay.
        /// </summary>
        public void SetLockedDisplay(bool _isLocked)
        {
            ifLocked.SetActive(_isLocked);
            background.color = new Color(1f, 1f, 1f, 1f);
            image.color = new Color(1f, 1f, 1f, 1f);
        }

        public void SetFillLevel(float _level)
        {
            fill.fillAmount = _level;
        }
    }
}
