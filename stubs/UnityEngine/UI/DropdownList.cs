// Stand-in for the list that Unity's dropdowns (UnityEngine.UI.Dropdown, TMPro.TMP_Dropdown) show when clicked
// (Unity's engine is not available here): a copy of the template with one item (a toggle) per option.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Builds the shown list of a dropdown as Unity does: the template is copied next to it as "Dropdown List"; its
    /// item (the first Toggle) stays there inactive and is copied once per option, named "Item INDEX: LABEL", so the
    /// options are the content's children from index 1. Clicking an item selects its option.
    /// </summary>
    internal static class DropdownList
    {
        /// <summary>The sibling indices from the root down to the target, or null when the target is not under the root.</summary>
        public static int[] PathOf(Transform _root, Transform _target)
        {
            List<int> path = new List<int>();
            for (Transform t = _target; t != null; t = t.parent)
            {
                if (t == _root)
                {
                    path.Reverse();
                    return path.ToArray();
                }
                path.Add(t.GetSiblingIndex());
            }
            return null;
        }

        public static Transform Follow(Transform _root, int[] _path)
        {
            Transform t = _root;
            foreach (int index in _path)
            {
                if (t == null || index >= t.childCount) { return null; }
                t = t.GetChild(index);
            }
            return t;
        }

        /// <summary>The component of the copy that stands where the original stands under its root.</summary>
        public static T Counterpart<T>(Transform _originalRoot, T _original, Transform _copyRoot) where T : Component
        {
            if (_original == null) { return null; }
            int[] path = PathOf(_originalRoot, _original.transform);
            Transform found = path != null ? Follow(_copyRoot, path) : null;
            return found != null ? (T)found.GetComponent(_original.GetType()) : null;
        }

        /// <summary>
        /// Shows the list; <paramref name="_fillItem"/> fills an item copy (its root, index) and
        /// <paramref name="_select"/> is called with the option clicked. Returns the list, or null without a usable template.
        /// </summary>
        public static GameObject Show(RectTransform _template, int _optionCount, int _value, Func<int, string> _label,
            Action<Transform, Transform, int> _fillItem, Action<int> _select)
        {
            if (_template == null) { return null; }
            Toggle itemTemplate = _template.GetComponentInChildren<Toggle>(true);
            if (itemTemplate == null)
            {
                Debug.LogError("The dropdown template is not valid. The template must have a child GameObject with a Toggle component serving as the item.");
                return null;
            }
            _template.gameObject.SetActive(false);
            int[] itemPath = PathOf(_template, itemTemplate.transform);
            GameObject list = Object.Instantiate(_template.gameObject, _template.parent, false);
            list.name = "Dropdown List";
            Transform itemInList = Follow(list.transform, itemPath);
            itemInList.gameObject.SetActive(false);
            Transform content = itemInList.parent;
            for (int i = 0; i < _optionCount; i++)
            {
                int index = i;
                GameObject item = Object.Instantiate(itemInList.gameObject, content, false);
                string label = _label(i);
                item.name = "Item " + i + (label != null ? ": " + label : "");
                _fillItem(itemTemplate.transform, item.transform, i);
                Toggle toggle = item.GetComponent<Toggle>();
                toggle.SetIsOnWithoutNotify(i == _value);
                toggle.onValueChanged.AddListener(_isOn =>
                {
                    if (!toggle.isOn) { toggle.SetIsOnWithoutNotify(true); }
                    _select(index);
                });
                item.SetActive(true);
            }
            list.SetActive(true);
            return list;
        }
    }
}
