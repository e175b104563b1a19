// Stand-in for UnityEngine.Rendering's Volume, VolumeProfile, VolumeComponent and parameters (Unity's engine is not available here): hold the values set.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3
    }

    /// <summary>
    /// A post-processing volume. profile gives the shared profile when one is set (the stand-in does not copy
    /// it), otherwise a profile of its own made on first use.
    /// </summary>
    public class Volume : MonoBehaviour
    {
        private VolumeProfile sharedProfileValue;
        private VolumeProfile profileValue;
        private bool isGlobalValue = true;
        private float weightValue = 1f;
        private float priorityValue;

        public bool isGlobal
        {
            get { return isGlobalValue; }
            set { isGlobalValue = value; }
        }

        public float weight
        {
            get { return weightValue; }
            set { weightValue = value; }
        }

        public float priority
        {
            get { return priorityValue; }
            set { priorityValue = value; }
        }

        public VolumeProfile sharedProfile
        {
            get { return sharedProfileValue; }
            set { sharedProfileValue = value; }
        }

        public VolumeProfile profile
        {
            get
            {
                if (ReferenceEquals(profileValue, null))
                {
                    profileValue = !ReferenceEquals(sharedProfileValue, null) ? sharedProfileValue : ScriptableObject.CreateInstance<VolumeProfile>();
                }
                return profileValue;
            }
            set { profileValue = value; }
        }
    }

    /// <summary>The effects of a volume, one of each type.</summary>
    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T _component) where T : VolumeComponent
        {
            foreach (VolumeComponent component in components)
            {
                if (component is T found)
                {
                    _component = found;
                    return true;
                }
            }
            _component = null;
            return false;
        }

        public bool Has<T>() where T : VolumeComponent
        {
            return TryGet(out T _);
        }

        /// <summary>Adds an effect of that type; Unity refuses a second one of the same type.</summary>
        public T Add<T>(bool _overrides = false) where T : VolumeComponent
        {
            if (Has<T>())
            {
                throw new InvalidOperationException("Component already exists in the volume");
            }
            T component = CreateInstance<T>();
            component.name = typeof(T).Name;
            component.SetAllOverridesTo(_overrides);
            components.Add(component);
            return component;
        }
    }

    /// <summary>An effect with its parameters, the public VolumeParameter fields of the type.</summary>
    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;

        public void SetAllOverridesTo(bool _state)
        {
            foreach (System.Reflection.FieldInfo field in GetType().GetFields())
            {
                if (field.GetValue(this) is VolumeParameter parameter)
                {
                    parameter.overrideState = _state;
                }
            }
        }
    }

    public abstract class VolumeParameter
    {
        public bool overrideState;
    }

    public class VolumeParameter<T> : VolumeParameter
    {
        protected T parameterValue;

        public VolumeParameter()
        {
        }

        protected VolumeParameter(T _value, bool _overrideState)
        {
            parameterValue = _value;
            overrideState = _overrideState;
        }

        public virtual T value
        {
            get { return parameterValue; }
            set { parameterValue = value; }
        }

        /// <summary>Sets the value and marks it as overriding.</summary>
        public void Override(T _value)
        {
            overrideState = true;
            value = _value;
        }
    }

    public class FloatParameter : VolumeParameter<float>
    {
        public FloatParameter(float _value, bool _overrideState = false) : base(_value, _overrideState)
        {
        }
    }

    /// <summary>A float kept between min and max.</summary>
    public class ClampedFloatParameter : FloatParameter
    {
        public float min;
        public float max;

        public ClampedFloatParameter(float _value, float _min, float _max, bool _overrideState = false) : base(_value, _overrideState)
        {
            min = _min;
            max = _max;
            value = _value;
        }

        public override float value
        {
            get { return parameterValue; }
            set { parameterValue = Mathf.Clamp(value, min, max); }
        }
    }
}
