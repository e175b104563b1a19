// Stand-in for UnityEngine.JsonUtility (Unity's engine is not available here), on Newtonsoft.Json with Unity's
// rules: the fields that Unity serializes (public or [SerializeField], not [NonSerialized], static or readonly),
// base class fields first; nested [Serializable] classes and structs, List<T> and arrays of them; enums as
// integers; Unity's math structs as objects of their fields; references to UnityEngine.Object written as
// {"instanceID":N} and read back as null. Properties are never serialized. FromJsonOverwrite leaves alone every
// field that the JSON doesn't name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        [ThreadStatic]
        private static bool writing;
        [ThreadStatic]
        private static int writeDepth;
        [ThreadStatic]
        private static Func<string, Type, Object> referenceResolver;

        private static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            MissingMemberHandling = MissingMemberHandling.Ignore,
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            TypeNameHandling = TypeNameHandling.None,
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
            ObjectCreationHandling = ObjectCreationHandling.Auto,
            NullValueHandling = NullValueHandling.Include,
            DateParseHandling = DateParseHandling.None,
            FloatParseHandling = FloatParseHandling.Double,
            Culture = CultureInfo.InvariantCulture
        });

        public static string ToJson(object _obj)
        {
            return ToJson(_obj, false);
        }

        public static string ToJson(object _obj, bool _prettyPrint)
        {
            if (_obj == null)
            {
                return "";
            }
            if (_obj is Object && !(_obj is MonoBehaviour) && !(_obj is ScriptableObject))
            {
                throw new ArgumentException("JsonUtility.ToJson does not support engine types.");
            }
            Type type = _obj.GetType();
            if (!SerializationRules.IsObjectLike(type))
            {
                return "{}";
            }
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            using (JsonTextWriter writer = new JsonTextWriter(text))
            {
                writer.Formatting = _prettyPrint ? Formatting.Indented : Formatting.None;
                writer.Indentation = 4;
                bool wasWriting = writing;
                int savedDepth = writeDepth;
                writing = true;
                writeDepth = 0;
                try
                {
                    serializer.Serialize(writer, _obj, type);
                }
                finally
                {
                    writing = wasWriting;
                    writeDepth = savedDepth;
                }
            }
            return text.ToString();
        }

        public static T FromJson<T>(string _json)
        {
            return (T)FromJson(_json, typeof(T));
        }

        public static object FromJson(string _json, Type _type)
        {
            if (_type == null)
            {
                throw new ArgumentNullException(nameof(_type));
            }
            if (typeof(Object).IsAssignableFrom(_type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + _type.Name + ".'");
            }
            if (string.IsNullOrEmpty(_json))
            {
                return _type.IsValueType ? Activator.CreateInstance(_type) : null;
            }
            // Any type passes on to Newtonsoft.Json here, so a top-level array, list or primitive
            // is read in this stub. Unity instead throws an ArgumentException because the JSON
            // must represent an object type.
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(_json)))
                {
                    object result = serializer.Deserialize(reader, _type);
                    if (result == null && _type.IsValueType)
                    {
                        result = Activator.CreateInstance(_type);
                    }
                    return result;
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        public static void FromJsonOverwrite(string _json, object _objectToOverwrite)
        {
            if (_objectToOverwrite == null)
            {
                throw new ArgumentNullException(nameof(_objectToOverwrite));
            }
            if (string.IsNullOrEmpty(_json))
            {
                return;
            }
            using (JsonTextReader reader = new JsonTextReader(new StringReader(_json)))
            {
                Populate(reader, _objectToOverwrite, null);
            }
        }

        /// <summary>
        /// Overwrites the fields of <paramref name="_target"/> that the JSON names. A string where a reference to a
        /// UnityEngine.Object is expected goes through <paramref name="_resolver"/> (path, field type), if one is
        /// given: that is how Resources links assets to each other.
        /// </summary>
        internal static void Populate(JsonReader _reader, object _target, Func<string, Type, Object> _resolver)
        {
            Func<string, Type, Object> savedResolver = referenceResolver;
            referenceResolver = _resolver;
            try
            {
                serializer.Populate(_reader, _target);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            finally
            {
                referenceResolver = savedResolver;
            }
        }

        internal static bool IsWriting
        {
            get { return writing; }
        }

        internal static int WriteDepth
        {
            get { return writeDepth; }
        }

        internal static void EnterObject()
        {
            writeDepth++;
        }

        internal static void LeaveObject()
        {
            writeDepth--;
        }

        /// <summary>Reads one reference to a UnityEngine.Object: a Resources path when a resolver is set, else null.</summary>
        internal static Object ReadReference(JsonReader _reader, Type _type)
        {
            if (_reader.TokenType == JsonToken.String)
            {
                string path = (string)_reader.Value;
                if (referenceResolver == null || string.IsNullOrEmpty(path))
                {
                    return null;
                }
                Object found = referenceResolver(path, _type);
                return _type.IsInstanceOfType(found) ? found : null;
            }
            _reader.Skip();
            return null;
        }
    }

    /// <summary>Which fields and types Unity serializes.</summary>
    internal static class SerializationRules
    {
        /// <summary>Nested objects deeper than this are not written, as Unity stops at its depth limit.</summary>
        public const int maxDepth = 10;

        private static readonly Dictionary<Type, List<FieldInfo>> fieldsCache = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>Declared by the engine stand-in itself (UnityEngine..., Unity...), not by a game or a library.</summary>
        public static bool IsEngineType(Type _type)
        {
            if (_type.Assembly != typeof(Object).Assembly || _type.Namespace == null)
            {
                return false;
            }
            return _type.Namespace == "UnityEngine" || _type.Namespace.StartsWith("UnityEngine.") || _type.Namespace.StartsWith("Unity.");
        }

        private static bool IsSystemType(Type _type)
        {
            return _type.Namespace != null && (_type.Namespace == "System" || _type.Namespace.StartsWith("System."));
        }

        public static bool IsObjectReference(Type _type)
        {
            return typeof(Object).IsAssignableFrom(_type);
        }

        /// <summary>A List&lt;T&gt; or a one-dimensional T[]; <paramref name="_element"/> is T.</summary>
        public static bool IsCollection(Type _type, out Type _element)
        {
            _element = null;
            if (_type.IsArray && _type.GetArrayRank() == 1)
            {
                _element = _type.GetElementType();
            }
            else if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
            {
                _element = _type.GetGenericArguments()[0];
            }
            return _element != null;
        }

        /// <summary>A class or struct written as a JSON object of its fields (a root or a nested value).</summary>
        public static bool IsObjectLike(Type _type)
        {
            if (_type.IsPrimitive || _type.IsEnum || _type == typeof(string) || _type == typeof(object) || _type.IsArray)
            {
                return false;
            }
            if (_type.IsInterface || _type.IsPointer || Nullable.GetUnderlyingType(_type) != null || IsSystemType(_type))
            {
                return false;
            }
            return !typeof(IEnumerable).IsAssignableFrom(_type) && !typeof(Delegate).IsAssignableFrom(_type);
        }

        public static bool IsSerializableFieldType(Type _type, bool _allowCollection)
        {
            if (_type.IsPointer || _type.IsByRef || typeof(Delegate).IsAssignableFrom(_type))
            {
                return false;
            }
            if (_type.IsEnum || _type == typeof(string))
            {
                return true;
            }
            if (_type.IsPrimitive)
            {
                return _type != typeof(IntPtr) && _type != typeof(UIntPtr);
            }
            if (IsObjectReference(_type))
            {
                return true;
            }
            if (IsCollection(_type, out Type element))
            {
                return _allowCollection && IsSerializableFieldType(element, false) && !IsCollection(element, out Type _);
            }
            if (_type.IsInterface || _type.IsAbstract || _type.ContainsGenericParameters || IsSystemType(_type))
            {
                return false;
            }
            if (IsEngineType(_type) && _type.IsValueType)
            {
                return true;
            }
            return _type.IsDefined(typeof(SerializableAttribute), false) && IsObjectLike(_type);
        }

        /// <summary>The fields Unity serializes for <paramref name="_type"/>, base classes first.</summary>
        public static List<FieldInfo> GetSerializedFields(Type _type)
        {
            lock (fieldsCache)
            {
                if (fieldsCache.TryGetValue(_type, out List<FieldInfo> cached))
                {
                    return cached;
                }
            }
            List<Type> chain = new List<Type>();
            for (Type t = _type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            HashSet<string> names = new HashSet<string>();
            foreach (Type t in chain)
            {
                bool engine = IsEngineType(t);
                if (engine && IsObjectReference(t))
                {
                    // The engine's own objects (Object, Component, MonoBehaviour, ScriptableObject...) add nothing.
                    continue;
                }
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsNotSerialized)
                    {
                        continue;
                    }
                    // The engine's math structs keep their data in fields, private ones included (Rect, Bounds).
                    if (!engine && !field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    if (!IsSerializableFieldType(field.FieldType, true) || !names.Add(field.Name))
                    {
                        continue;
                    }
                    fields.Add(field);
                }
            }
            lock (fieldsCache)
            {
                fieldsCache[_type] = fields;
            }
            return fields;
        }

        /// <summary>A new instance as Unity makes one: the parameterless constructor if any, else a zeroed object.</summary>
        public static object CreateObject(Type _type)
        {
            if (_type.IsValueType)
            {
                return Activator.CreateInstance(_type);
            }
            ConstructorInfo constructor = _type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (constructor != null)
            {
                return constructor.Invoke(null);
            }
            return RuntimeHelpers.GetUninitializedObject(_type);
        }

        /// <summary>
        /// What a field is written as: Unity writes a null string as "", a null list or array as empty, a null
        /// [Serializable] class as a new instance of it (up to its depth limit), and every object reference
        /// through the reference converter, null ones included.
        /// </summary>
        public static object ForWriting(object _value, Type _fieldType)
        {
            if (IsObjectReference(_fieldType))
            {
                return new ObjectReference(_value as Object);
            }
            if (_fieldType == typeof(string))
            {
                return _value ?? "";
            }
            if (IsCollection(_fieldType, out Type element))
            {
                if (_value != null)
                {
                    return _value;
                }
                return _fieldType.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(_fieldType);
            }
            if (!_fieldType.IsValueType && IsObjectLike(_fieldType))
            {
                if (JsonUtility.WriteDepth >= maxDepth)
                {
                    return null;
                }
                return _value ?? CreateObject(_fieldType);
            }
            return _value;
        }
    }

    /// <summary>A reference to a UnityEngine.Object (possibly null) on its way to the reference converter.</summary>
    internal sealed class ObjectReference
    {
        public readonly Object target;

        public ObjectReference(Object _target)
        {
            target = _target;
        }
    }

    internal sealed class FieldValueProvider : IValueProvider
    {
        private readonly FieldInfo field;

        public FieldValueProvider(FieldInfo _field)
        {
            field = _field;
        }

        public object GetValue(object _target)
        {
            object value = field.GetValue(_target);
            return JsonUtility.IsWriting ? SerializationRules.ForWriting(value, field.FieldType) : value;
        }

        public void SetValue(object _target, object _value)
        {
            field.SetValue(_target, _value);
        }
    }

    /// <summary>Writes a reference as {"instanceID":N} (0 for none); reads it back as null, or a path through Resources.</summary>
    internal sealed class ObjectReferenceConverter : JsonConverter
    {
        public static readonly ObjectReferenceConverter instance = new ObjectReferenceConverter();

        public override bool CanConvert(Type _objectType)
        {
            return SerializationRules.IsObjectReference(_objectType);
        }

        public static void WriteReference(JsonWriter _writer, Object _target)
        {
            _writer.WriteStartObject();
            _writer.WritePropertyName("instanceID");
            _writer.WriteValue(_target ? _target.GetInstanceID() : 0);
            _writer.WriteEndObject();
        }

        public override void WriteJson(JsonWriter _writer, object _value, JsonSerializer _serializer)
        {
            WriteReference(_writer, _value is ObjectReference reference ? reference.target : _value as Object);
        }

        public override object ReadJson(JsonReader _reader, Type _objectType, object _existingValue, JsonSerializer _serializer)
        {
            return JsonUtility.ReadReference(_reader, _objectType);
        }
    }

    /// <summary>A List or array of references to UnityEngine.Object, written and read element by element.</summary>
    internal sealed class ObjectReferenceListConverter : JsonConverter
    {
        public static readonly ObjectReferenceListConverter instance = new ObjectReferenceListConverter();

        public override bool CanConvert(Type _objectType)
        {
            return SerializationRules.IsCollection(_objectType, out Type element) && SerializationRules.IsObjectReference(element);
        }

        public override void WriteJson(JsonWriter _writer, object _value, JsonSerializer _serializer)
        {
            _writer.WriteStartArray();
            if (_value is IEnumerable items)
            {
                foreach (object item in items)
                {
                    ObjectReferenceConverter.WriteReference(_writer, item as Object);
                }
            }
            _writer.WriteEndArray();
        }

        public override object ReadJson(JsonReader _reader, Type _objectType, object _existingValue, JsonSerializer _serializer)
        {
            SerializationRules.IsCollection(_objectType, out Type element);
            List<Object> read = new List<Object>();
            if (_reader.TokenType == JsonToken.StartArray)
            {
                while (_reader.Read() && _reader.TokenType != JsonToken.EndArray)
                {
                    read.Add(JsonUtility.ReadReference(_reader, element));
                }
            }
            else
            {
                _reader.Skip();
            }
            if (_objectType.IsArray)
            {
                Array array = Array.CreateInstance(element, read.Count);
                for (int i = 0; i < read.Count; i++)
                {
                    array.SetValue(read[i], i);
                }
                return array;
            }
            IList list = (IList)Activator.CreateInstance(_objectType);
            foreach (Object item in read)
            {
                list.Add(item);
            }
            return list;
        }
    }

    /// <summary>Gives Newtonsoft.Json Unity's view of a type: its serialized fields only, created as Unity creates it.</summary>
    internal sealed class UnityContractResolver : DefaultContractResolver
    {
        public UnityContractResolver()
        {
            IgnoreSerializableInterface = true;
            IgnoreSerializableAttribute = true;
        }

        protected override JsonContract CreateContract(Type _objectType)
        {
            if (SerializationRules.IsObjectLike(_objectType))
            {
                return CreateObjectContract(_objectType);
            }
            return base.CreateContract(_objectType);
        }

        protected override JsonObjectContract CreateObjectContract(Type _objectType)
        {
            JsonObjectContract contract = base.CreateObjectContract(_objectType);
            if (!_objectType.IsAbstract && !_objectType.IsInterface)
            {
                contract.DefaultCreator = () => SerializationRules.CreateObject(_objectType);
                contract.DefaultCreatorNonPublic = false;
            }
            contract.OnSerializingCallbacks.Add(OnSerializing);
            contract.OnSerializedCallbacks.Add(OnSerialized);
            return contract;
        }

        private static void OnSerializing(object _value, StreamingContext _context)
        {
            JsonUtility.EnterObject();
        }

        private static void OnSerialized(object _value, StreamingContext _context)
        {
            JsonUtility.LeaveObject();
        }

        protected override IList<JsonProperty> CreateProperties(Type _type, MemberSerialization _memberSerialization)
        {
            List<JsonProperty> properties = new List<JsonProperty>();
            foreach (FieldInfo field in SerializationRules.GetSerializedFields(_type))
            {
                JsonProperty property = new JsonProperty
                {
                    PropertyName = field.Name,
                    UnderlyingName = field.Name,
                    PropertyType = field.FieldType,
                    DeclaringType = field.DeclaringType,
                    ValueProvider = new FieldValueProvider(field),
                    Readable = true,
                    Writable = true
                };
                if (SerializationRules.IsObjectReference(field.FieldType))
                {
                    property.Converter = ObjectReferenceConverter.instance;
                }
                else if (SerializationRules.IsCollection(field.FieldType, out Type element))
                {
                    // A list or array in the JSON replaces the field's whole list, as Unity does.
                    property.ObjectCreationHandling = ObjectCreationHandling.Replace;
                    if (SerializationRules.IsObjectReference(element))
                    {
                        property.Converter = ObjectReferenceListConverter.instance;
                    }
                }
                properties.Add(property);
            }
            return properties;
        }
    }
}
