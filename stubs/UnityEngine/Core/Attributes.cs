// Stand-in for the inspector and script attributes of UnityEngine (Unity's engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// These attribute types take the constructors Unity offers; most of them just store their
    /// arguments or nothing at all.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class PropertyAttribute : Attribute
    {
    }

    public sealed class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string _tooltip)
        {
            tooltip = _tooltip;
        }
    }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string _header)
        {
            header = _header;
        }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float _min, float _max)
        {
            min = _min;
            max = _max;
        }
    }

    public sealed class TextAreaAttribute : PropertyAttribute
    {
        public TextAreaAttribute()
        {
        }

        /// <summary>
        /// The line counts are dropped here, whereas Unity keeps them in the attribute's minLines
        /// and maxLines fields.
        /// </summary>
        public TextAreaAttribute(int _minLines, int _maxLines)
        {
        }
    }

    public sealed class ColorUsageAttribute : PropertyAttribute
    {
        public ColorUsageAttribute(bool _showAlpha)
        {
        }

        /// <summary>
        /// Both flags are dropped here, whereas Unity keeps them in the attribute's showAlpha and
        /// hdr fields.
        /// </summary>
        public ColorUsageAttribute(bool _showAlpha, bool _hdr)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        private readonly Type[] types;

        public RequireComponent(Type _type)
        {
            types = new[] { _type };
        }

        public RequireComponent(Type _type, Type _type2)
        {
            types = new[] { _type, _type2 };
        }

        public RequireComponent(Type _type, Type _type2, Type _type3)
        {
            types = new[] { _type, _type2, _type3 };
        }

        internal IEnumerable<Type> RequiredTypes()
        {
            return types;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad = 0,
        BeforeSceneLoad = 1,
        AfterAssembliesLoaded = 2,
        BeforeSplashScreen = 3,
        SubsystemRegistration = 4
    }

    /// <summary>Marks a static method that the host calls once before the first scene loads.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute()
        {
        }

        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType _loadType)
        {
            loadType = _loadType;
        }

        public RuntimeInitializeLoadType loadType { get; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string _oldName)
        {
            oldName = _oldName;
        }

        public string oldName { get; }
    }
}
