/*
 * One row showing a group's name, quantity, label and image. SetButtons can add plus and minus
 * buttons that send quantity changes, together with this row and its group, to a callback.
 */
using System;
using static SpaceCraft.DataConfig;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiGroupLine : MonoBehaviour
    {
        public TextMeshProUGUI nameText;

        public TextMeshProUGUI quantityText;

        public TextMeshProUGUI labelText;

        public Image imageContainer;

        public GameObject plusMinusContainer;

        private Action<UiGroupLine, Group, int> callback;

        private Group group;

        /// <summary>
        /// For an item that unlocks another group, the name shown is the unlocked group's.
        /// _replaceInLabel removes every occurrence of its text from the name, not from the label.
        /// The buttons are hidden on each call, so SetButtons has to come after it.
        /// </summary>
        public void SetValues(Group _group, int _quantity, string _label, string _replaceInLabel = null)
        {
            group = _group;
            nameText.text = Readable.GetGroupName(_group);
            if (_group is GroupItem && ((GroupItem)_group).GetUnlocksGroup() != null)
            {
                GroupsHandler.GetGroupViaId("BlueprintT1");
                nameText.text = Readable.GetGroupName(((GroupItem)_group).GetUnlocksGroup());
            }
            if (_replaceInLabel != null && _replaceInLabel != "")
            {
                nameText.text = nameText.text.Replace(_replaceInLabel, "");
            }
            labelText.text = _label;
            UpdateQuantity(_quantity);
            imageContainer.sprite = _group.GetImage();
            plusMinusContainer.SetActive(false);
        }

        /// <summary>
        /// Each call moves the label 115 units left and narrows the name by 65 units, so calling it
        /// twice shifts them twice.
        /// </summary>
        public void SetButtons(Action<UiGroupLine, Group, int> _callback)
        {
            callback = _callback;
            plusMinusContainer.SetActive(true);
            Vector3 position = labelText.GetComponent<RectTransform>().transform.position;
            labelText.GetComponent<RectTransform>().transform.position = new Vector3(position.x - 115f, position.y, position.z);
            Vector2 sizeDelta = nameText.GetComponent<RectTransform>().sizeDelta;
            nameText.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x - 65f, sizeDelta.y);
        }

        public void UpdateQuantity(int _quantity)
        {
            quantityText.text = _quantity.ToString();
        }

        /// <summary>
        /// Needs the callback set through SetButtons first. The change is passed exactly as given,
        /// for example -1 for a minus button.
        /// </summary>
        public void OnClickPlusMinus(int _quantityChange)
        {
            callback(this, group, _quantityChange);
        }
    }
}
