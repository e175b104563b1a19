// Stand-in for the mouse as Unity's input module delivers it to the UI (Unity's engine is not available here): the
// host moves the pointer onto an object (Enter/Exit), clicks it (Click) or types into it (Type), and the events go
// to the handlers as Unity sends them.
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The pointer of the stand-in. Click presses and releases the left (or given) button on an object: the pointer
    /// moves onto it (enter and exit events), the selection is dropped unless the object is selectable, then pointer
    /// down goes to the first object up the parent chain that handles it, pointer up to that object, and pointer click
    /// to the first object up the chain that handles clicks. Components do their own part as in Unity: a Button calls
    /// onClick, a Toggle flips, a Dropdown shows its list, a Selectable becomes selected, an EventTrigger calls its
    /// entries of the event's type.
    /// </summary>
    public static class PointerInput
    {
        private const float doubleClickTime = 0.3f;
        private static readonly List<GameObject> hovered = new List<GameObject>();
        private static GameObject pointerEnter;
        private static GameObject lastClicked;
        private static float lastClickTime;
        private static int clickCount;

        /// <summary>Clicks the object with the left button; false when it is missing or inactive, or nothing handled the click.</summary>
        public static bool Click(GameObject _target)
        {
            return Click(_target, PointerEventData.InputButton.Left);
        }

        public static bool Click(GameObject _target, PointerEventData.InputButton _button)
        {
            if (_target == null || !_target.activeInHierarchy) { return false; }
            EventSystem system = GetEventSystem();
            Enter(_target);
            PointerEventData data = CreateEventData(system, _target, _button);

            // Press.
            data.eligibleForClick = true;
            data.delta = Vector2.zero;
            data.dragging = false;
            data.pressPosition = data.position;
            GameObject selectable = ExecuteEvents.GetEventHandler<ISelectHandler>(_target);
            if (selectable != system.currentSelectedGameObject)
            {
                system.SetSelectedGameObject(null, data);
            }
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(_target, data, ExecuteEvents.pointerDownHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(_target);
            if (pressed == null) { pressed = clickHandler; }
            float now = Time.unscaledTime;
            clickCount = pressed != null && pressed == lastClicked && now - lastClickTime < doubleClickTime ? clickCount + 1 : 1;
            lastClicked = pressed;
            lastClickTime = now;
            data.clickCount = clickCount;
            data.clickTime = now;
            data.pointerPress = pressed;
            data.rawPointerPress = _target;
            data.pointerClick = clickHandler;

            // Release, still over the target.
            bool handled = pressed != null;
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            GameObject releaseClickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(_target);
            if (data.pointerClick != null && data.pointerClick == releaseClickHandler && data.eligibleForClick)
            {
                handled |= ExecuteEvents.Execute(data.pointerClick, data, ExecuteEvents.pointerClickHandler);
            }
            data.eligibleForClick = false;
            data.pointerPress = null;
            data.rawPointerPress = null;
            data.pointerClick = null;
            return handled;
        }

        /// <summary>
        /// Moves the pointer onto the object: exit goes to the objects it leaves and enter to the objects it comes over,
        /// from the object up to the parent they share with the previous one, as Unity sends them.
        /// </summary>
        public static void Enter(GameObject _target)
        {
            if (_target == null || !_target.activeInHierarchy) { return; }
            MovePointer(_target);
        }

        /// <summary>Moves the pointer off the object, onto its parent: exit goes to the hovered objects up to it.</summary>
        public static void Exit(GameObject _target)
        {
            if (_target == null) { return; }
            hovered.RemoveAll(h => h == null);
            if (!hovered.Contains(_target)) { return; }
            Transform parent = _target.transform.parent;
            GameObject next = parent != null ? parent.gameObject : null;
            if (next != null && !next.activeInHierarchy) { next = null; }
            MovePointer(next);
        }

        /// <summary>
        /// Types into the object (or the field it is part of) as the keyboard would, then Enter. An input field is
        /// clicked, its text replaced key by key (onValueChanged each time), then onSubmit and onEndEdit are called.
        /// A dropdown chooses the option with that label (or index), a slider takes the number and a toggle the
        /// boolean, each calling its onValueChanged. False when nothing there takes the text.
        /// </summary>
        public static bool Type(GameObject _target, string _text)
        {
            if (_target == null || !_target.activeInHierarchy) { return false; }
            TMP_InputField field = Find<TMP_InputField>(_target);
            if (field != null)
            {
                if (!field.IsActive() || !field.IsInteractable() || field.readOnly) { return false; }
                Click(field.gameObject);
                return field.TypeText(_text);
            }
            TMP_Dropdown tmpDropdown = Find<TMP_Dropdown>(_target);
            if (tmpDropdown != null)
            {
                int index = FindOption(_text, tmpDropdown.options.Count, i => tmpDropdown.options[i].text);
                if (index < 0 || !tmpDropdown.IsActive() || !tmpDropdown.IsInteractable()) { return false; }
                tmpDropdown.Hide();
                tmpDropdown.value = index;
                return true;
            }
            Dropdown dropdown = Find<Dropdown>(_target);
            if (dropdown != null)
            {
                int index = FindOption(_text, dropdown.options.Count, i => dropdown.options[i].text);
                if (index < 0 || !dropdown.IsActive() || !dropdown.IsInteractable()) { return false; }
                dropdown.Hide();
                dropdown.value = index;
                return true;
            }
            Slider slider = Find<Slider>(_target);
            if (slider != null)
            {
                if (!slider.IsActive() || !slider.IsInteractable()) { return false; }
                if (!float.TryParse((_text ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) { return false; }
                slider.value = number;
                return true;
            }
            Toggle toggle = Find<Toggle>(_target);
            if (toggle != null)
            {
                if (!toggle.IsActive() || !toggle.IsInteractable()) { return false; }
                string word = (_text ?? "").Trim().ToLowerInvariant();
                if (word == "true" || word == "on" || word == "1") { toggle.isOn = true; }
                else if (word == "false" || word == "off" || word == "0") { toggle.isOn = false; }
                else { return false; }
                return true;
            }
            return false;
        }

        private static T Find<T>(GameObject _target) where T : Component
        {
            T found = _target.GetComponentInParent<T>();
            return found != null ? found : _target.GetComponentInChildren<T>();
        }

        /// <summary>The option whose label is the text (ignoring case and spaces around), else the index the text gives, else -1.</summary>
        private static int FindOption(string _text, int _count, System.Func<int, string> _label)
        {
            string wanted = (_text ?? "").Trim();
            for (int i = 0; i < _count; i++)
            {
                if (string.Equals((_label(i) ?? "").Trim(), wanted, System.StringComparison.OrdinalIgnoreCase)) { return i; }
            }
            if (int.TryParse(wanted, NumberStyles.Integer, CultureInfo.InvariantCulture, out int index) && index >= 0 && index < _count)
            {
                return index;
            }
            return -1;
        }

        private static EventSystem GetEventSystem()
        {
            EventSystem system = EventSystem.current;
            if (system == null)
            {
                GameObject go = new GameObject("EventSystem");
                system = go.AddComponent<EventSystem>();
            }
            return system;
        }

        private static PointerEventData CreateEventData(EventSystem _system, GameObject _target, PointerEventData.InputButton _button)
        {
            PointerEventData data = new PointerEventData(_system);
            data.pointerId = -1;
            data.button = _button;
            data.position = _target != null ? new Vector2(_target.transform.position.x, _target.transform.position.y) : Vector2.zero;
            data.pointerEnter = pointerEnter;
            data.hovered.AddRange(hovered);
            return data;
        }

        private static void MovePointer(GameObject _newEnter)
        {
            hovered.RemoveAll(h => h == null);
            if (pointerEnter == null && !ReferenceEquals(pointerEnter, null))
            {
                pointerEnter = null;
            }
            if (pointerEnter == _newEnter && _newEnter != null) { return; }
            PointerEventData data = CreateEventData(EventSystem.current, _newEnter, PointerEventData.InputButton.Left);
            if (_newEnter == null || pointerEnter == null)
            {
                foreach (GameObject left in new List<GameObject>(hovered))
                {
                    ExecuteEvents.Execute(left, data, ExecuteEvents.pointerExitHandler);
                }
                hovered.Clear();
                if (_newEnter == null)
                {
                    pointerEnter = null;
                    return;
                }
            }
            GameObject commonRoot = FindCommonRoot(pointerEnter, _newEnter);
            if (pointerEnter != null)
            {
                for (Transform t = pointerEnter.transform; t != null; t = t.parent)
                {
                    if (commonRoot != null && t.gameObject == commonRoot) { break; }
                    ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
                    hovered.Remove(t.gameObject);
                }
            }
            pointerEnter = _newEnter;
            data.pointerEnter = _newEnter;
            for (Transform t = _newEnter.transform; t != null; t = t.parent)
            {
                if (t.gameObject == commonRoot) { break; }
                ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
                if (!hovered.Contains(t.gameObject)) { hovered.Add(t.gameObject); }
            }
        }

        private static GameObject FindCommonRoot(GameObject _a, GameObject _b)
        {
            if (_a == null || _b == null) { return null; }
            for (Transform t = _a.transform; t != null; t = t.parent)
            {
                if (_b.transform.IsChildOf(t)) { return t.gameObject; }
            }
            return null;
        }
    }
}
