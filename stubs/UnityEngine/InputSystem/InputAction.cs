// Stand-in for UnityEngine.InputSystem.InputAction and InputActionReference (Unity's engine is not available here):
// an action, by name, reads the value that the host's input set for that name.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// An input action known by its name. ReadValue gives the value the host set for that name with SetValue (names
    /// compare without case, as Unity's action lookups do), or the type's default when none is set.
    /// </summary>
    public class InputAction
    {
        private static readonly Dictionary<string, object> currentValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly string actionName;

        public InputAction(string _name)
        {
            actionName = _name ?? "";
        }

        public string name
        {
            get { return actionName; }
        }

        /// <summary>The value set for this action's name, as TValue (numbers, bools and vectors are converted).</summary>
        public TValue ReadValue<TValue>() where TValue : struct
        {
            currentValues.TryGetValue(actionName, out object value);
            return InputValues.Convert<TValue>(value, "action '" + actionName + "'");
        }

        /// <summary>Host side: sets what every action of that name reads from now on (a float, bool, Vector2…; null clears it).</summary>
        public static void SetValue(string _actionName, object _value)
        {
            if (_value == null)
            {
                currentValues.Remove(_actionName);
                return;
            }
            currentValues[_actionName] = _value;
        }

        public override string ToString()
        {
            return actionName;
        }
    }

    /// <summary>An asset that points at an input action; the host makes one with Create(actionName).</summary>
    public class InputActionReference : ScriptableObject
    {
        private InputAction referencedAction;

        public InputAction action
        {
            get { return referencedAction; }
        }

        public void Set(InputAction _action)
        {
            referencedAction = _action;
            name = _action != null ? _action.name : "";
        }

        /// <summary>A reference to a new action of that name.</summary>
        public static InputActionReference Create(string _actionName)
        {
            return Create(new InputAction(_actionName));
        }

        public static InputActionReference Create(InputAction _action)
        {
            InputActionReference reference = CreateInstance<InputActionReference>();
            reference.Set(_action);
            return reference;
        }
    }
}
