// Stand-in for UnityEngine.InputSystem.InputValue (Unity's engine is not available here): the value that PlayerInput
// sends with an action's message, read back with Get<T>() and isPressed.
using System;

namespace UnityEngine.InputSystem
{
    /// <summary>The value of an action sent by PlayerInput ("Send Messages"): a float, a bool, a Vector2…</summary>
    public class InputValue
    {
        private readonly object inputValue;

        internal InputValue(object _value)
        {
            inputValue = _value;
        }

        /// <summary>The value as T: the same type, or a number, bool or vector converted to it; default(T) when there is none.</summary>
        public TValue Get<TValue>() where TValue : struct
        {
            return InputValues.Convert<TValue>(inputValue, "the sent action");
        }

        public object Get()
        {
            return inputValue;
        }

        /// <summary>True when the value is true, a non-zero number or a non-zero vector.</summary>
        public bool isPressed
        {
            get { return InputValues.Magnitude(inputValue) != 0f; }
        }
    }

    /// <summary>Reads an input's value as the type asked for, as Unity's controls do.</summary>
    internal static class InputValues
    {
        public static TValue Convert<TValue>(object _value, string _source) where TValue : struct
        {
            if (_value == null)
            {
                return default(TValue);
            }
            if (_value is TValue same)
            {
                return same;
            }
            object converted = ConvertTo(typeof(TValue), _value);
            if (converted == null)
            {
                throw new InvalidOperationException("Cannot read value of type '" + typeof(TValue).Name + "' from " + _source + " (it holds a " + _value.GetType().Name + ")");
            }
            return (TValue)converted;
        }

        private static object ConvertTo(Type _type, object _value)
        {
            float? number = AsNumber(_value);
            if (_type == typeof(float))
            {
                return number.HasValue ? (object)number.Value : null;
            }
            if (_type == typeof(double))
            {
                return number.HasValue ? (object)(double)number.Value : null;
            }
            if (_type == typeof(int))
            {
                return number.HasValue ? (object)(int)number.Value : null;
            }
            if (_type == typeof(bool))
            {
                return number.HasValue ? (object)(number.Value != 0f) : null;
            }
            if (_type == typeof(Vector2) && _value is Vector3 vector3)
            {
                return (Vector2)vector3;
            }
            if (_type == typeof(Vector3) && _value is Vector2 vector2)
            {
                return (Vector3)vector2;
            }
            return null;
        }

        private static float? AsNumber(object _value)
        {
            switch (_value)
            {
                case float single:
                    return single;
                case double number:
                    return (float)number;
                case int integer:
                    return integer;
                case bool flag:
                    return flag ? 1f : 0f;
                default:
                    return null;
            }
        }

        /// <summary>The size of a value: the number itself (absolute), 1 or 0 for a bool, a vector's length; 0 for none.</summary>
        public static float Magnitude(object _value)
        {
            switch (_value)
            {
                case Vector2 vector2:
                    return vector2.magnitude;
                case Vector3 vector3:
                    return vector3.magnitude;
                default:
                    float? number = AsNumber(_value);
                    return number.HasValue ? Mathf.Abs(number.Value) : 0f;
            }
        }
    }
}
