/*
 * Wraps a child TMP dropdown with a label, per-option hover tooltips and a selection callback. The
 * dropdown is found and emptied only on the first enable, so the other methods depend on that
 * enable having run. Hover texts are kept as a list parallel to the options and are replaced on
 * each AddOptions call.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiDropDownAndHover : MonoBehaviour
    {
        public TextMeshProUGUI label;
        public UiTooltip uiTooltip;
        private TMP_Dropdown dropdown;
        public OnChangeSelection onChangeSelection;
        private List<string> localizedHoverTexts = new List<string>();
        private void OnEnable()
        {
            if (dropdown != null)
                return;

            dropdown = GetComponentInChildren<TMP_Dropdown>();
            dropdown.ClearOptions();
        }

        public void ClearOptions()
        {
            dropdown.ClearOptions();
        }

        public void SetLabel(string _label)
        {
            label.text = _label;
        }

        public void AddOptions(List<string> _optionsLabel, List<string> _optionsHoverText)
        {
            dropdown.AddOptions(_optionsLabel);
            localizedHoverTexts = _optionsHoverText;
        }

        public void SelectOption(int _optionIndex)
        {
            // Changes the selection without raising the dropdown's change event.
            dropdown.SetValueWithoutNotify(_optionIndex);
        }

        public void OnHoverElement(GameObject _item)
        {
            // The hovered item's sibling index is one past its option index, so the item at
            // sibling 3 shows hover text 2.
            int i = _item.transform.GetSiblingIndex() - 1;
            uiTooltip.ShowTooltip(localizedHoverTexts[i]);
        }

        public void OnHoverOutElement()
        {
            uiTooltip.HideTooltip();
        }

        public void OnSelectionChanged()
        {
            if (onChangeSelection != null)
            {
                onChangeSelection.Invoke(dropdown.value);
            }
        }

        public int GetIndexOfSelectedItem()
        {
            return dropdown.value;
        }

    }
}
