// Stand-in for UnityEngine.Audio.AudioMixer (Unity's engine is not available here): GetFloat returns what SetFloat stored.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string _name, float _value)
        {
            parameters[_name] = _value;
            return true;
        }

        /// <summary>False, with 0, for a parameter never set.</summary>
        public bool GetFloat(string _name, out float _value)
        {
            return parameters.TryGetValue(_name, out _value);
        }
    }
}
