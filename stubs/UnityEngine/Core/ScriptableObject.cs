// Stand-in for UnityEngine.ScriptableObject (Unity's engine is not available here): data assets that Resources
// loads from JSON, or that code creates.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type _type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(_type, true);
            PlayerLoop.CallAssetMethod(instance, "Awake");
            PlayerLoop.CallAssetMethod(instance, "OnEnable");
            return instance;
        }
    }
}
